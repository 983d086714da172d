/*
 * Configures, previews and writes batches of random codes: either strings drawn from a pool of
 * characters, or lists of formatted numbers, placed into an output format. SetData loads a
 * PropertyList into the fields. Load pushes the fields into the controls (SetUIData) and reads
 * them back (GetUIData). Every later control change runs uiDataChanged, then UpdateUIStatus, then
 * UpdateSampleCodes, which calls GetUIData again to validate, rebuild the character pool and
 * refresh the preview. OK validates with prompts, asks for a path, and runs a BackgroundWorker
 * that writes UTF-16 files while a modal progress dialog shows. GetData writes the fields back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class DBRandomCodeForm : OrionFormBase
    {
        #region Types & Constants ==========
        /// <summary>
        /// Chooses which generator runs. Its name string is what SetData and GetData store under
        /// "Type", and tab indexes 0 and 1 map to its two members.
        /// </summary>
        private enum RandomCodeTypeEnum { RandomString, RandomNumberList }

        /// <summary>
        /// Each occurrence of this character in the output format marks one slot filled by one
        /// generated item: a single character for strings, or one whole formatted number for number
        /// lists.
        /// </summary>
        private const char RANDOM_CODE_MASK = '?';
        #endregion

        #region Class Members ==========
        /// <summary>
        /// Container that the designer's Dispose override releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private RandomCodeTypeEnum _codeType = RandomCodeTypeEnum.RandomString;
        /// <summary>
        /// Inclusive bounds on how many items a code gets. _maxCodeLength also fixes how many mask
        /// characters the output format must contain.
        /// </summary>
        private int _minCodeLength = 10;
        private int _maxCodeLength = 10;

        /// <summary>
        /// Number of codes to write across all files; generation keeps drawing until this many are
        /// kept.
        /// </summary>
        private int _totalCodes = 1000;
        /// <summary>
        /// When false, everything goes into one file. It is persisted by folding it into the sign
        /// of CodesPerFile.
        /// </summary>
        private bool _limitCodesInOneFile = false;
        private int _codesPerFile = 1000;
        private string _outputFormat = string.Empty;
        private bool _noDuplicate = true;

        /// <summary>
        /// Codes written per line before a newline, joined by _codeSeparator. Both values come only
        /// from the setting list; no control edits them.
        /// </summary>
        private int _codesPerLine = 1;
        private string _codeSeparator = ",";

        // RandomString
        private bool _digitIncluded = true;
        private bool _ucaseIncluded = true;
        private bool _lcaseIncluded = false;
        private bool _otherIncluded = false;
        private string _otherCharacters = string.Empty;
        /// <summary>
        /// Concatenation of the selected character ranges, rebuilt by GetUIData. Generation indexes
        /// into it uniformly, so a character listed twice among the other characters is drawn twice
        /// as often.
        /// </summary>
        private string _characterPool = string.Empty;

        // RandomNumberList
        private int _minNumber = 0;
        /// <summary>
        /// Inclusive range of each generated number; its upper end also sets the display width.
        /// </summary>
        private int _maxNumber = 255;
        private bool _hexOutput = true;

        /// <summary>
        /// Non-cryptographic generator used only for the preview swap in GenerateRandomCodeSamples.
        /// All code content comes from _codeRandom through NextCodeRandom.
        /// </summary>
        private Random _randomHelper = new Random();
        private RandomNumberGenerator _codeRandom = RandomNumberGenerator.Create();

        /// <summary>
        /// Path chosen in the save dialog. When splitting is on, it is turned into a numbered
        /// template by the worker.
        /// </summary>
        private string _fileName;

        /// <summary>
        /// Raised while SetUIData writes the controls, so GetUIData returns false instead of
        /// reading a half-filled form.
        /// </summary>
        private bool _isSettingData = false;
        /// <summary>
        /// Reentrancy guard: UpdateUIStatus changes controls whose events would otherwise call
        /// uiDataChanged again.
        /// </summary>
        private bool _inUIDataChanged = false;
        #endregion
        
        #region Constructors ==========
        public DBRandomCodeForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods ==========
        #region Setting Data
        /// <summary>
        /// To initialize the form setting.
        /// </summary>
        /// <param name="fileName">the file name to start with.</param>
        /// <param name="setting">the data to be initialized with.</param>
        public void SetData(string fileName, PropertyList setting)
        {
            // Stored before the null check so that GetData still returns it when no setting list
            // is given.
            _fileName = fileName;

            if (setting == null) return;
            string typeName = setting.GetProperty("Type", _codeType.ToString());
            // On a failed parse TryParse sets the out value to default, which is RandomString, the
            // first member.
            Enum.TryParse<RandomCodeTypeEnum>(typeName, out _codeType);
            
            _minCodeLength = setting.GetIntProperty("MinCodeLength", _minCodeLength);
            _maxCodeLength = setting.GetIntProperty("MaxCodeLength", _maxCodeLength);
            // Keeps min ≤ max by lowering the minimum: stored values 12 and 8 become 8 and 8.
            if (_minCodeLength > _maxCodeLength) _minCodeLength = _maxCodeLength;
            
            _totalCodes = setting.GetIntProperty("TotalCodes", _totalCodes);

            
            _codesPerFile = setting.GetIntProperty("CodesPerFile", _codesPerFile);
            // The sign of CodesPerFile carries the split flag. A stored -500 means no splitting,
            // with 500 kept as the per-file count; a stored 500 means a new file every 500 codes.
            if (_codesPerFile < 0)
            {
                _limitCodesInOneFile = false;
                _codesPerFile = -_codesPerFile;
            }
            else
            {
                _limitCodesInOneFile = true;
            }
            _codesPerLine = setting.GetIntProperty("CodesPerLine", _codesPerLine);
            _codeSeparator = setting.GetProperty("CodeSeparator", _codeSeparator);

            _outputFormat = setting.GetProperty("OutputFormat", _outputFormat);
            _noDuplicate = setting.GetBoolProperty("NoDuplicates", _noDuplicate);

            _digitIncluded = setting.GetBoolProperty("DigitIncluded", _digitIncluded);
            _ucaseIncluded = setting.GetBoolProperty("UCaseIncluded", _ucaseIncluded);
            _lcaseIncluded = setting.GetBoolProperty("LCaseIncluded", _lcaseIncluded);
            _otherCharacters = setting.GetProperty("OtherCharacters", _otherCharacters);
            // The other-characters check box is not stored; it is turned on exactly when some
            // extra characters were saved.
            _otherIncluded = !string.IsNullOrEmpty(_otherCharacters);

            _minNumber = setting.GetIntProperty("MinNumber", _minNumber);
            _maxNumber = setting.GetIntProperty("MaxNumber", _maxNumber);
            // Same clamp as for the lengths: the minimum drops to the maximum.
            if (_minNumber > _maxNumber) _minNumber = _maxNumber;

            _hexOutput = setting.GetBoolProperty("HexOutput", _hexOutput);

            // A path passed in takes priority; LastFile is only a fallback.
            if (string.IsNullOrEmpty(_fileName))
            {
                _fileName = setting.GetProperty("LastFile", string.Empty);
            }
        }

        /// <summary>
        /// To return the form setting;
        /// </summary>
        /// <param name="setting">the data to be returned to.</param>
        /// <returns>the name of the last saved file.</returns>
        public string GetData(PropertyList setting)
        {
            if (setting != null)
            {
                setting.SetProperty("Type", _codeType.ToString());
                setting.SetProperty("MinCodeLength", _minCodeLength);
                setting.SetProperty("MaxCodeLength", _maxCodeLength);

                setting.SetProperty("TotalCodes", _totalCodes);
                // Negated when splitting is off, matching the decoding in SetData.
                setting.SetProperty("CodesPerFile", (_limitCodesInOneFile ? _codesPerFile : -_codesPerFile));
                setting.SetProperty("OutputFormat", _outputFormat);
                setting.SetProperty("NoDuplicates", _noDuplicate);

                setting.SetProperty("DigitIncluded", _digitIncluded);
                setting.SetProperty("UCaseIncluded", _ucaseIncluded);
                setting.SetProperty("LCaseIncluded", _lcaseIncluded);
                setting.SetProperty("OtherCharacters", _otherCharacters);

                setting.SetProperty("MinNumber", _minNumber);
                setting.SetProperty("MaxNumber", _maxNumber);

                setting.SetProperty("HexOutput", _hexOutput);

                setting.SetProperty("LastFile", _fileName);
            }

            return _fileName;
        }
        #endregion

        #region Event Handlers ==========
        /// <summary>
        /// Controls are filled from the fields first, then read back without prompts. This rebuilds
        /// the character pool and normalises the output format without showing errors.
        /// </summary>
        private void DBRandomCodeForm_Load(object sender, EventArgs e)
        {
            SetUIData();
            GetUIData(false);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Validation runs with prompting, so the first failed rule is shown and focus moves to
            // the control tied to it.
            if (!GetUIData(true)) return;
            string pathName = FileIOUtility.GetPathNameFromFullPath(_fileName);
            string fileName = FileIOUtility.GetFileNameFromFullPath(_fileName);

            // Starts the dialog from the previous path split into folder and name. The result
            // replaces _fileName, so GetData later reports the file actually chosen.
            _fileName = FileIOUtility.SaveAsFileDialog
                (
                    this,
                    ThisUtils.GetResourceString("DBCONN_TEXT_DBFILTER"),
                    pathName,
                    fileName,
                    null,
                    null
                );

            // An empty result ends here with no generation; _fileName already holds that empty
            // value.
            if (string.IsNullOrEmpty(_fileName)) return;

            int codesPerFile = _codesPerFile;
            // -1 tells the worker not to split; a positive count turns on numbered files.
            if(!_limitCodesInOneFile) codesPerFile = -1;

            StartBackgroundWorkerToGenerateRandomCodes(_fileName, codesPerFile);
        }        

        private void typeTabControl_SizeChanged(object sender, EventArgs e)
        {
            // Keeps equal margins on both sides: with Left at 6 and a page 300 wide, the box
            // becomes 288 wide.
            charactersGroupBox.Width = (stringTabPage.Width - charactersGroupBox.Left * 2);
        }

        private void minNumberNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Restricts the clamping to events raised by this control itself.
            if (sender == minNumberNumericUpDown)
            {
                // Raising the other bound keeps min ≤ max. NumericUpDown raises ValueChanged only
                // when the value really changes, so paired handlers stop after one round.
                if (maxNumberNumericUpDown.Value < minNumberNumericUpDown.Value)
                {
                    maxNumberNumericUpDown.Value = minNumberNumericUpDown.Value;
                }
                uiDataChanged(sender, e);
            }
        }

        private void maxNumberNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (sender == maxNumberNumericUpDown)
            {
                if (minNumberNumericUpDown.Value > maxNumberNumericUpDown.Value)
                {
                    minNumberNumericUpDown.Value = maxNumberNumericUpDown.Value;
                }
                uiDataChanged(sender, e);
            }
        }

        private void minNumberCountNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (sender == minNumberCountNumericUpDown)
            {
                if (maxNumberCountNumericUpDown.Value < minNumberCountNumericUpDown.Value)
                {
                    maxNumberCountNumericUpDown.Value = minNumberCountNumericUpDown.Value;
                }
                // The string tab and the number tab share one length range. The mirrored control's
                // own handler then clamps and mirrors back an equal value, which raises no further
                // event.
                minCharCountNumericUpDown.Value = minNumberCountNumericUpDown.Value;
                uiDataChanged(sender, e);
            }
        }

        private void maxNumberCountNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (sender == maxNumberCountNumericUpDown)
            {
                if (minNumberCountNumericUpDown.Value > maxNumberCountNumericUpDown.Value)
                {
                    minNumberCountNumericUpDown.Value = maxNumberCountNumericUpDown.Value;
                }
                // Mirrors the upper length into the string tab so both tabs always show the same
                // range.
                maxCharCountNumericUpDown.Value = maxNumberCountNumericUpDown.Value;
                uiDataChanged(sender, e);
            }
        }

        private void minCharCountNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (sender == minCharCountNumericUpDown)
            {
                if (maxCharCountNumericUpDown.Value < minCharCountNumericUpDown.Value)
                {
                    maxCharCountNumericUpDown.Value = minCharCountNumericUpDown.Value;
                }
                // Mirrors the lower length into the number tab.
                minNumberCountNumericUpDown.Value = minCharCountNumericUpDown.Value;
                uiDataChanged(sender, e);
            }
        }

        private void maxCharCountNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (sender == maxCharCountNumericUpDown)
            {
                if (minCharCountNumericUpDown.Value > maxCharCountNumericUpDown.Value)
                {
                    minCharCountNumericUpDown.Value = maxCharCountNumericUpDown.Value;
                }
                // Mirrors the upper length into the number tab.
                maxNumberCountNumericUpDown.Value = maxCharCountNumericUpDown.Value;

                uiDataChanged(sender, e);
            }
        }

        private void noDuplicateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }

        private void hexCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }

        /// <summary>
        /// Switching tabs changes _codeType and where the lengths are read from, so the preview is
        /// rebuilt.
        /// </summary>
        private void typeTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }

        private void ucaseCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }

        private void totalCodesNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }

        private void codesPerFileNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }

        private void limitCodesInOneFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }

        private void lcaseCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }

        private void otherCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }

        private void otherTextBox_TextChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }

        private void digitCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            uiDataChanged(sender, e);
        }
        #endregion


        //////////////////////////////////////////////////////////////////////
        // private functions
        //////////////////////////////////////////////////////////////////////
        private void StartBackgroundWorkerToGenerateRandomCodes(string fileName, int codesPerFile)
        {
            // The progress dialog also acts as the IProgressMonitor that the worker polls for
            // readiness and cancellation.
            ProgressMonitorForm progForm = new ProgressMonitorForm();
            progForm.Initialize
                (
                    ThisUtils.GetResourceString("DBRANDOMCODE_PROGRESS_TITLE"),
                    ThisUtils.GetResourceString("DBRANDOMCODE_PROGRESS_DESC")
                );

            System.ComponentModel.BackgroundWorker backgroundWorker = null;
            backgroundWorker = new System.ComponentModel.BackgroundWorker();

            backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted +=
                new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            
            backgroundWorker.WorkerSupportsCancellation = true;

            // Arguments travel as an object array in the fixed order that backgroundWorker_DoWork
            // unpacks: monitor, path, per-file count.
            backgroundWorker.RunWorkerAsync(new object[] { progForm, fileName, codesPerFile });

            // The worker starts before the modal dialog opens, and DoWork waits until the monitor
            // reports ready. The message loop of ShowDialog lets RunWorkerCompleted run on the UI
            // thread.
            progForm.ShowDialog(this);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run shows nothing and leaves this form open.
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    GeneralUtility.ShowError(this, e.Error.Message, null);
                }
                else
                {
                    // Success...
                    IList<string> fileNames = e.Result as IList<string>;
                    // On success the result is the list of written paths in creation order.
                    string fileText = fileNames[0];
                    if (fileNames.Count > 1)
                    {
                        // With several files the message shows the first full path and only the
                        // last file name, for example "…codes_1.txt ~ codes_4.txt".
                        fileText += " ~ " + FileIOUtility.GetFileNameFromFullPath(fileNames[fileNames.Count - 1]);
                    }
                    GeneralUtility.ShowInformation
                        (
                            this,
                            ThisUtils.GetResourceString("DBRANDOMCODE_INFO_SAVESUCCESS", fileText),
                            null
                        );
                    // The dialog ends with OK only after a successful write.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Unpacks the array built in StartBackgroundWorkerToGenerateRandomCodes; the order
            // must match.
            object[] param = e.Argument as object[];
            BackgroundWorker worker = sender as BackgroundWorker;
            IProgressMonitor monitor = param[0] as IProgressMonitor;
            string fileName = param[1] as string;
            int codesPerFile = (int)param[2];

            DateTime lastTime = DateTime.Now;
            List<string> fileNames = new List<string>();
            string saveFileName = fileName;
            int splitCount = 0;
            // When splitting, the path becomes a composite format template with "_{0}" before the
            // extension. File k is then named with suffix _k, numbered from 1. Otherwise the
            // chosen path is used as it is.
            if(codesPerFile > 0)
            {
                fileName = FileIOUtility.GetPathNameFromFullPath(fileName)
                        + FileIOUtility.GetFileNameWithoutExtensionFromFullPath(fileName)
                        + "_{0}" + FileIOUtility.GetFileExtensionName(fileName);
            }
            // Set early so that a failure before the loop still carries the path.
            e.Result = saveFileName;
            
            // Polls every 200 ms until the progress dialog can take updates.
            while (!monitor.IsReady())
            {
                System.Threading.Thread.Sleep(200);
            }

            StreamWriter writer = null;
            bool isCancelled = false;
            string shortFileName = string.Empty;

            // Maps a code's string hash to the text of every kept code with that hash, joined by
            // "||". It is used only when duplicates are forbidden.
            Dictionary<int, string> resultHashes = new Dictionary<int, string>();

            try
            {
                string[] randomCodeData = null;
                string currentCode;
                int hashCode;

                // The number format and the output parts are computed once per run, from fields
                // set by the last GetUIData.
                string fmt = GenerateRandomNumberDisplayFormat();
                string[] parts = BuildRandomCodeOutputList(_outputFormat, RANDOM_CODE_MASK);

                int linedCount = 0;
                int singleFileCount = 0;
                int counter = 0;

                int percent = 0;
                string msg = string.Format("{0}/{1}", percent, _totalCodes);
                monitor.SetJobProgress(percent, msg, null, null);
                // counter counts only kept codes, so each rejected duplicate costs another draw.
                // With duplicates off, GetUIData has already required enough possible codes for
                // the total.
                while (counter < _totalCodes && !isCancelled)
                {
                    // Checked before each draw. Setting e.Cancel makes RunWorkerCompleted see
                    // Cancelled, so no success message appears.
                    isCancelled = monitor.IsCanceled();
                    if (isCancelled)
                    {
                        e.Cancel = true;
                        worker.CancelAsync();
                        break;
                    }
                    if (_codeType == RandomCodeTypeEnum.RandomString)
                    {
                        randomCodeData = GenerateRandomCodeData_RandomString
                            (_minCodeLength, _maxCodeLength, _characterPool);
                    }
                    else
                    {
                        randomCodeData = GenerateRandomCodeData_RandomNumberList
                            (_minCodeLength, _maxCodeLength, _minNumber, _maxNumber, fmt);
                    }
                    // counter + 1 is the 1-based number of the code being built, rendered by any
                    // counter parts in the format.
                    currentCode = GenerateRandomCodeOutput(randomCodeData, counter + 1, parts, RANDOM_CODE_MASK);

                    if (_noDuplicate)
                    {
                        // A code is dropped when its text is found inside the stored string for
                        // its hash. Otherwise it is appended to that entry, or it starts a new
                        // one.
                        hashCode = currentCode.GetHashCode();
                        if (resultHashes.ContainsKey(hashCode))
                        {
                            if (resultHashes[hashCode].IndexOf(currentCode) >= 0) currentCode = null;
                            else resultHashes[hashCode] = resultHashes[hashCode] + "||" + currentCode;
                        }
                        else
                        {
                            resultHashes.Add(hashCode, currentCode);
                        }
                    }

                    if (currentCode != null)
                    {
                        counter++;

                        // Files open lazily on the first kept code after a split, so no empty
                        // trailing file appears when the total divides evenly.
                        if (writer == null)
                        {
                            saveFileName = string.Format(fileName, splitCount + 1);
                            shortFileName = FileIOUtility.GetFileNameFromFullPath(saveFileName);
                            fileNames.Add(saveFileName);

                            // Overwrites any existing file. Encoding.Unicode writes UTF-16
                            // little-endian.
                            writer = new StreamWriter(saveFileName, false, Encoding.Unicode);
                        }

                        writer.Write(currentCode); 
                        linedCount++;
                        singleFileCount++;

                       
                        // With _codesPerLine set to 3 and separator ",", output reads a,b,c
                        // followed by a newline, and linedCount returns to zero after each
                        // newline.
                        if (linedCount < _codesPerLine)
                        {
                            writer.Write(_codeSeparator);
                        }
                        else
                        {
                            writer.Write(writer.NewLine);
                            linedCount = 0;
                        }
                        

                        // After _codesPerFile codes the writer closes, and the next kept code
                        // opens file splitCount + 1. The line position resets too, so each file
                        // starts on a fresh line.
                        if (codesPerFile > 0 && singleFileCount >= _codesPerFile)
                        {
                            writer.Close();
                            writer.Dispose();
                            writer = null;
                            linedCount = 0;
                            singleFileCount = 0;
                            splitCount++;
                            lastTime = DateTime.Now;
                        }

                        // Integer percent of kept codes: 37 of 1000 gives 3.
                        percent = (counter * 100 / _totalCodes);
                        msg = string.Format("[{0}] {1}/{2}", shortFileName, counter, _totalCodes);
                        monitor.SetJobProgress(percent, msg, null, null);                        
                    }
                }

                // Closes the last, possibly partial, file.
                if (writer != null)
                {
                    writer.Close();
                    splitCount++;
                }
                monitor.SetJobCompleted(ProcessCompleteTypeEnum.Success, null, null);
                // Success replaces the single path with the list of every file written.
                e.Result = fileNames;
            }
            catch (Exception ex)
            {
                // The monitor is told of the failure, then the exception is rethrown so
                // RunWorkerCompleted receives it through e.Error.
                e.Result = saveFileName;
                monitor.SetJobCompleted(ProcessCompleteTypeEnum.Exception, null, null);
                throw ex;
            }
            finally
            {
                // Disposes a writer left open by cancellation or an exception.
                if (writer != null)
                {
                    writer.Dispose();
                    writer = null;
                }
                resultHashes.Clear();
            }
            System.Diagnostics.Debug.Print("Total seconds = " + (DateTime.Now - lastTime).TotalMilliseconds.ToString());
        }

        
        private void uiDataChanged(object sender, EventArgs e)
        {
            // Ignores events caused by UpdateUIStatus itself, such as the codes-per-file value
            // being clamped when its maximum drops.
            if (_inUIDataChanged) return;
            _inUIDataChanged = true;
            this.UpdateUIStatus();
            _inUIDataChanged = false;
        }

        /// <summary>
        /// Copies every control into the fields, rebuilds the character pool and checks the rules,
        /// returning true only when all pass. With prompt false no message is shown, which is how
        /// the preview validates on each change.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            if (_isSettingData) return false;
            bool retVal = false;

            Control focus = null;
            try
            {
                // Tab 0 is the string generator and takes its lengths from the char-count
                // controls; any other tab uses the number-count controls.
                if (typeTabControl.SelectedIndex == 0)
                {
                    _codeType = RandomCodeTypeEnum.RandomString;
                    _minCodeLength = (int)minCharCountNumericUpDown.Value;
                    _maxCodeLength = (int)maxCharCountNumericUpDown.Value;
                }
                else
                {
                    _codeType = RandomCodeTypeEnum.RandomNumberList;
                    _minCodeLength = (int)minNumberCountNumericUpDown.Value;
                    _maxCodeLength = (int)maxNumberCountNumericUpDown.Value;
                }
                _digitIncluded = digitCheckBox.Checked;
                _ucaseIncluded = ucaseCheckBox.Checked;
                _lcaseIncluded = lcaseCheckBox.Checked;
                _otherIncluded = otherCheckBox.Checked;
                _otherCharacters = otherTextBox.Text.Trim();

                _characterPool = string.Empty;
                char i;
                // Ranges are appended in a fixed order: digits, upper case, lower case, then the
                // extra characters. Digits plus upper case give 36 characters.
                if (_digitIncluded) for (i = '0'; i <= '9'; i++) _characterPool += i;
                if (_ucaseIncluded) for (i = 'A'; i <= 'Z'; i++) _characterPool += i;
                if (_lcaseIncluded) for (i = 'a'; i <= 'z'; i++) _characterPool += i;
                if (_otherIncluded) _characterPool += _otherCharacters;

                _minNumber = (int)minNumberNumericUpDown.Value;
                _maxNumber = (int)maxNumberNumericUpDown.Value;
                _hexOutput = hexCheckBox.Checked;

                _outputFormat = outputFormatTextBox.Text.Trim();
                _totalCodes = (int)totalCodesNumericUpDown.Value;
                _codesPerFile = (int)codesPerFileNumericUpDown.Value;
                _limitCodesInOneFile = limitCodesInOneFileCheckBox.Checked;
                _noDuplicate = noDuplicateCheckBox.Checked;

                if (_codeType == RandomCodeTypeEnum.RandomString)
                {
                    // A string code needs at least one character source; a checked but empty other
                    // box counts as none.
                    if (!_digitIncluded && !_ucaseIncluded && !_lcaseIncluded
                        && (!_otherIncluded || string.IsNullOrEmpty(_otherCharacters)))
                    {
                        focus = digitCheckBox;
                        throw new Exception(ThisUtils.GetResourceString("DBRANDOMCODE_ERROR_NOCHARSELECT"));
                    }
                }

                // Counts every mask character in the format, including any inside braces.
                int markCount = 0;
                foreach (char c in _outputFormat)
                {
                    if (c == RANDOM_CODE_MASK) markCount++;
                }
                if (markCount != _maxCodeLength)
                {
                    if (markCount < _maxCodeLength)
                    {
                        // Too few masks are padded at the end: "AB-?" with a maximum length of 3
                        // becomes "AB-???".
                        _outputFormat += new string(RANDOM_CODE_MASK, _maxCodeLength - markCount);
                        outputFormatTextBox.Text = _outputFormat;
                    }
                    else if (markCount == _outputFormat.Length)
                    {
                        // A format made only of masks is cut to the length: "?????" with length 3
                        // becomes "???". Surplus masks mixed with other text raise an error
                        // instead.
                        _outputFormat = _outputFormat.Substring(0, _maxCodeLength);
                        outputFormatTextBox.Text = _outputFormat;
                    }
                    else
                    {
                        focus = outputFormatTextBox;
                        throw new Exception
                            (ThisUtils.GetResourceString("DBRANDOMCODE_ERROR_TOOMANYCODEMARK", markCount, _maxCodeLength));
                    }
                }

                if (_noDuplicate)
                {
                    // make sure the total is not larger than the number of possible combinations of randomcodes.
                    int possibleLimit = 0;
                    // Possible codes are counted as pool size, or numbers in range, raised to the
                    // maximum length. Ten digits with length 2 allow 100 codes, so asking for 1000
                    // unique ones fails here.
                    if (_codeType == RandomCodeTypeEnum.RandomString) possibleLimit = _characterPool.Length;
                    else possibleLimit = _maxNumber - _minNumber + 1;

                    double possibleCount = Math.Pow(possibleLimit, _maxCodeLength);
                    if (possibleCount < _totalCodes)
                    {
                        focus = totalCodesNumericUpDown;
                        throw new Exception(ThisUtils.GetResourceString("DBRANDOMCODE_ERROR_TOOLARGE"));
                    }
                }

                retVal = true;
            }
            catch (Exception ex)
            {
                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
                // Focus goes to the control tied to the failed rule, when that control can take
                // it.
                if (focus != null && focus.CanFocus)
                {
                    focus.Focus();
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            return retVal;
        }

        /// <summary>
        /// Set data to the UI, just like this action - SetData
        /// </summary>
        private void SetUIData()
        {
            // Blocks GetUIData while the controls are written, since each assignment can fire
            // change handlers that would read the form.
            this._isSettingData = true;

            if (_codeType == RandomCodeTypeEnum.RandomString)
            {
                typeTabControl.SelectedIndex = 0;
            }
            else
            {
                typeTabControl.SelectedIndex = 1;
            }
            digitCheckBox.Checked = _digitIncluded;
            ucaseCheckBox.Checked = _ucaseIncluded;
            lcaseCheckBox.Checked = _lcaseIncluded;
            otherCheckBox.Checked = _otherIncluded;
            otherTextBox.Text = _otherCharacters;

            // Each value must lie within its control's Minimum and Maximum, or NumericUpDown
            // throws.
            minNumberNumericUpDown.Value = _minNumber;
            maxNumberNumericUpDown.Value = _maxNumber;
            hexCheckBox.Checked = _hexOutput;

            // Only the number-count controls are set here; their handlers mirror the values into
            // the char-count controls. Min is set first, so its handler raises the maximum when
            // the stored minimum exceeds it.
            minNumberCountNumericUpDown.Value = _minCodeLength;
            maxNumberCountNumericUpDown.Value = _maxCodeLength;

            outputFormatTextBox.Text = _outputFormat;
            totalCodesNumericUpDown.Value = _totalCodes;
            codesPerFileNumericUpDown.Value = _codesPerFile;
            limitCodesInOneFileCheckBox.Checked = _limitCodesInOneFile;
            noDuplicateCheckBox.Checked = _noDuplicate;
            // The maximum taken from the host settings is applied after the value is assigned.
            totalCodesNumericUpDown.Maximum = (decimal)Host.Settings.MaxRandomCodeCount;
            this._isSettingData = false;

            // With the flag cleared, one full status and preview refresh runs.
            UpdateUIStatus();
        }

        /// <summary>
        /// Update UI status, just like this action - UIDataChanged
        /// </summary>
        private void UpdateUIStatus()
        {
            otherTextBox.Enabled = otherCheckBox.Checked;

            // Codes per file cannot exceed the total; lowering the maximum clamps the current
            // value.
            codesPerFileNumericUpDown.Maximum = totalCodesNumericUpDown.Value;
            codesPerFileNumericUpDown.Visible = limitCodesInOneFileCheckBox.Checked;
            totalFilesLabel.Visible = limitCodesInOneFileCheckBox.Checked;
            int totalFiles = 1;
            if (limitCodesInOneFileCheckBox.Checked)
            {
                int oneFileCount = (int)codesPerFileNumericUpDown.Value;
                // Ceiling division: 1000 codes at 300 per file give (1000 + 299) / 300 = 4 files.
                totalFiles = ((int)totalCodesNumericUpDown.Value + oneFileCount - 1) / oneFileCount;
            }
            totalFilesLabel.Text = ThisUtils.GetResourceString("DBRANDOMCODE_TITLE_TOTALFILES", totalFiles);


            UpdateSampleCodes();
        }

        private void UpdateSampleCodes()
        {
            // Samples appear only when the current settings validate; otherwise the box is
            // cleared.
            if (GetUIData(false))
            {
                // At most 50 samples, fewer when the total is smaller.
                int totalCodes = 50;
                if (totalCodes > _totalCodes) totalCodes = _totalCodes;

                string[] sampleCodes = GenerateRandomCodeSamples(totalCodes, _noDuplicate);

                StringBuilder sb = new StringBuilder();
                foreach (string code in sampleCodes)
                {
                    if (sb.Length > 0) sb.Append("\r\n");
                    sb.Append(code);
                }
                samplesTextBox.Text = sb.ToString();
            }
            else
            {
                samplesTextBox.Text = string.Empty;
            }
        }

        private string GenerateRandomNumberDisplayFormat()
        {
            string format;
            if (_hexOutput)
            {
                // Width is the digit count of the maximum, so numbers pad to equal length. 255
                // gives "X2" in hex (10 prints as "0A") and "D3" in decimal (7 prints as "007").
                format = "X" + _maxNumber.ToString("X").Length;
            }
            else
            {
                format = "D" + _maxNumber.ToString("D").Length;
            }
            return format;
        }

        private string[] GenerateRandomCodeSamples(int totalCodes, bool noDuplicate)
        {
            string[] codes = new string[totalCodes];
            string fmt = GenerateRandomNumberDisplayFormat();
            string[] parts = BuildRandomCodeOutputList(_outputFormat, RANDOM_CODE_MASK);

            int count = 0;
            while (count < totalCodes)
            {
                string[] randomCodeData;
                if (_codeType == RandomCodeTypeEnum.RandomString)
                {
                    randomCodeData = GenerateRandomCodeData_RandomString
                        (_minCodeLength, _maxCodeLength, _characterPool);
                }
                else
                {
                    randomCodeData = GenerateRandomCodeData_RandomNumberList
                        (_minCodeLength, _maxCodeLength, _minNumber, _maxNumber, fmt);
                }
                // Counter parts number the samples from 1.
                string code = GenerateRandomCodeOutput(randomCodeData, count + 1, parts, RANDOM_CODE_MASK);

                if (noDuplicate)
                {
                    // Linear comparison against the samples kept so far.
                    for (int i = 0; i < count; i++)
                    {
                        if (codes[i] == code) code = null;
                    }
                }

                if (code != null)
                {
                    codes[count] = code;
                    count++;
                }
            }
            // With duplicates allowed, one random sample is copied over another random slot unless
            // both picks are the same index, so the preview may show a repeated code.
            if (!noDuplicate)
            {
                count = _randomHelper.Next(0, totalCodes);
                int next = _randomHelper.Next(0, totalCodes);
                if (next != count) codes[next] = codes[count];
            }
            return codes;
        }

        /// <summary>
        /// Parses the format into tagged parts whose first character says how to render the rest. R
        /// holds one mask per slot, C a numeric format for the counter, D a date/time format and S
        /// literal text. "AB-??{C000}" yields "SAB-", "R??" and "C000".
        /// </summary>
        private string[] BuildRandomCodeOutputList(string outputFormat, char maskCharacter)
        {
            List<string> parts = new List<string>();
            for (int i = 0; i < outputFormat.Length; i++)
            {
                int pos = 0;
                int endtag = 0;
                char c = outputFormat[i];
                string pt = string.Empty;
                string cnt;
                string bd = string.Empty;
                if (c == maskCharacter)
                {
                    pt = "R";
                    bd = new string(maskCharacter, 1);
                }
                else if (c == '{')
                {
                    // A '{' starts a token that runs to the next '}'. Without a closing brace, the
                    // '{' falls through as literal text.
                    pos = i + 1;
                    endtag = outputFormat.IndexOf('}', pos);
                    if (endtag >= pos)
                    {
                        cnt = outputFormat.Substring(pos, endtag - pos);
                        // Moving i onto the closing brace lets the loop increment step past it.
                        i = endtag;   // skip left characters of the '{}' block;

                        if (cnt.Length > 0)
                        {
                            // For C tokens, an empty token becomes "0". A leading X keeps that
                            // letter and uses the character count as width, so "{CXXXX}" gives
                            // "X4". A leading 0 becomes that many zeros, a leading colon passes
                            // the rest as a raw .NET format, and anything else passes through
                            // unchanged.
                            if (cnt[0] == 'C' || cnt[0] == 'c')
                            {
                                bd = cnt.Substring(1);
                                if (bd.Length == 0) bd = "0";
                                else if (bd[0] == 'X' || bd[0] == 'x') bd = string.Format("{0}{1}", bd[0], bd.Length);
                                else if (bd[0] == '0') bd = new string('0', bd.Length);
                                else if (bd[0] == ':') bd = bd.Substring(1);
                                pt = "C";
                            }
                            else
                            {
                                // Recognised date/time tokens, compared without regard to case.
                                string[] op = new string[]
                                    {
                                        "y", "yy", "yyy", "yyyy",
                                        "m", "mm",
                                        "d", "dd",
                                        "h", "hh",
                                        "n", "nn",
                                        "s", "ss",
                                        "f", "ff", "fff", "ffff", "fffff", "ffffff"
                                    };
                                string lowerToken = cnt.ToLowerInvariant();
                                if (Array.IndexOf(op, cnt.ToLowerInvariant()) >= 0)
                                {
                                    if (lowerToken[0] == 'y')
                                    {
                                        bd = new string('y', cnt.Length);
                                    }
                                    else if (lowerToken[0] == 'm')
                                    {
                                        // m maps to the .NET month letter M, and n below maps to
                                        // minutes, m. The h branch keeps the case typed, so h
                                        // gives a 12-hour clock and H a 24-hour clock.
                                        bd = new string('M', cnt.Length);
                                    }
                                    else if (lowerToken[0] == 'd')
                                    {
                                        bd = new string('d', cnt.Length);
                                    }
                                    else if (lowerToken[0] == 'h')
                                    {
                                        bd = new string(cnt[0], cnt.Length);
                                    }
                                    else if (lowerToken[0] == 'n')
                                    {
                                        bd = new string('m', cnt.Length);
                                    }
                                    else if (lowerToken[0] == 's')
                                    {
                                        bd = new string('s', cnt.Length);
                                    }
                                    else if (lowerToken[0] == 'f')
                                    {
                                        bd = new string('f', cnt.Length);
                                    }
                                    if (bd.Length == 1)
                                    {
                                        //a single character custom format needs a leading % so that it is not
                                        //taken as a standard date/time format.
                                        //For Example: %d will be proper way to specify day as a single digit.
                                        bd = "%" + bd;
                                    }
                                    pt = "D";
                                }
                                else
                                {
                                    // An unrecognised token becomes literal text without its
                                    // braces: "{abc}" outputs "abc".
                                    bd = cnt;
                                    pt = "S";
                                }
                            }
                        }
                    }
                }

                // Any other character is literal text.
                if (pt == string.Empty)
                {
                    pt = "S";
                    bd = new string(c, 1);
                }

               

                string lastPart = parts.Count > 0 ? parts[parts.Count - 1] : string.Empty;
                // Adjacent literals merge into one S part and adjacent masks into one R part, so
                // an R part's length minus one is its slot count. C and D parts always stay
                // separate.
                if (pt == "S" && lastPart.StartsWith(pt))
                {
                    parts[parts.Count - 1] = parts[parts.Count - 1] + bd;
                }
                else if (pt == "R" && lastPart.StartsWith(pt))
                {
                    parts[parts.Count - 1] = parts[parts.Count - 1] + bd;
                }
                else
                {
                    parts.Add(pt + bd);
                }
            }
            return parts.ToArray();
        }

        private string GenerateRandomCodeOutput(string[] randomCodeData, int counter,
                                            string[] outputFormatParts, char maskCharacter)
        {
            StringBuilder result = new StringBuilder();
            int randomCodeDataPos = 0;
            char first;
            foreach (string part in outputFormatParts)
            {
                first = part[0];
                if (first == 'R')
                {
                    // Each mask in an R part consumes the next data item. When a code is shorter
                    // than the mask count, the extra masks emit nothing: data "7","K" against
                    // "R???" gives "7K".
                    for (int i = 0; i < part.Length - 1; i++)
                    {
                        if (randomCodeDataPos < randomCodeData.Length)
                        {
                            result.Append(randomCodeData[randomCodeDataPos]);
                            randomCodeDataPos++;
                        }
                    }
                }
                else if (first == 'C')
                {
                    // With parts from "AB-??{C000}", data "7","K" and counter 5, the result is
                    // "AB-7K005".
                    result.Append(counter.ToString(part.Substring(1)));
                }
                else if (first == 'D')
                {
                    // D parts read the current local time each time a code is built, so a long run
                    // can show different times.
                    result.Append(DateTime.Now.ToString(part.Substring(1)));
                }
                else if (first == 'S')
                {
                    result.Append(part.Substring(1));
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns a uniform integer in [minValue, maxValue) from the cryptographic generator.
        /// </summary>
        private int NextCodeRandom(int minValue, int maxValue)
        {
            // The difference is taken as long so that a wide span does not overflow int before
            // becoming uint.
            uint range = (uint)((long)maxValue - minValue);
            // An empty range returns minValue without drawing.
            if (range == 0) return minValue;
            // Rejection sampling: values at or above the largest multiple of range are redrawn, so
            // the modulo is unbiased. For range 10, uint.MaxValue % 10 is 5, so limit is
            // 4294967290 and only the top five values are redrawn.
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            byte[] buffer = new byte[4];
            uint value;
            do
            {
                _codeRandom.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            return (int)(minValue + (long)(value % range));
        }

        private string[] GenerateRandomCodeData_RandomString(int minLength, int maxLength, string charPool)
        {
            string[] data;
            // Length is drawn uniformly from minLength to maxLength inclusive; the + 1 is needed
            // because the upper bound of NextCodeRandom is exclusive.
            int total = (minLength == maxLength ? minLength : NextCodeRandom(minLength, maxLength + 1));
            data = new string[total];
            int poolLength = charPool.Length;
            char c;
            for (int i = 0; i < total; i++)
            {
                // Each character becomes one data item and fills one mask.
                c = charPool[NextCodeRandom(0, poolLength)];
                data[i] = new string(c, 1);
            }
            return data;
        }

        private string[] GenerateRandomCodeData_RandomNumberList
                                            (int minLength, int maxLength, int minNumber, int maxNumber, string format)
        {
            string[] data;
            int total = (minLength == maxLength ? minLength : NextCodeRandom(minLength, maxLength + 1));
            data = new string[total];

            int number;
            for (int i = 0; i < total; i++)
            {
                // Draws from the inclusive number range, again via + 1. Each number fills one mask
                // whole, so three hex numbers in 0–255 against "???" give six characters, such as
                // "0AFF3C".
                number = NextCodeRandom(minNumber, maxNumber + 1);
                data[i] = number.ToString(format);
            }
            return data;
        }
        #endregion
    }
}

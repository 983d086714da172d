/*
 * Edits the rows of one database data source. Initialize copies the source into an internal model,
 * fetches its column info, and opens the options dialog first if no key column is set. On load,
 * CreateDataEntry builds one labelled text box per editable column inside a C1InputPanel, with the
 * key column's box and a Load button under the first header. Button handlers read the boxes into
 * _keyData and _rowData, check how many rows match the key, and then call the Db* helpers, which
 * open a DataSourceDBHelper for each call. Results show in the status label: blue on success, red
 * on failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using C1.Win.C1InputPanel;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI {
   public partial class DBEditDataForm : OrionFormBase {
      /// <summary>
      /// Combined with a 1-based column index by GenerateControlName, for example "nameLabel_3" for
      /// the third editable column.
      /// </summary>
      private static string _nameLabelPrefix = "nameLabel";
      private static string _dataTextBoxPrefix = "dataTextBox";
      private static Color COLOR_DBSUCCESS = Color.Blue;
      private static Color COLOR_DBFAILURE = Color.Red;
      private static Color COLOR_NORMAL = SystemColors.ControlText;

      /// <summary>
      /// Used only to persist data sources after the options dialog returns OK.
      /// </summary>
      private DataSourceManager _dataManager = null;
      private DataSourceModel _dataSource = null; // data source
      /// <summary>
      /// Working copy that is edited and queried. Changes reach _dataSource only through
      /// ModifyOptions when the user accepts the options.
      /// </summary>
      private DataSourceModel _internalDataSource = null;

      /// <summary>
      /// One box per editable column, in EditableColumns order, including the key column's box.
      /// Enter-key navigation and width sizing follow this order.
      /// </summary>
      private List<InputTextBox> _dataEntryTextBoxes = new List<InputTextBox>();
      /// <summary>
      /// Key text last read by GetUIData or GetUIData_KeyData. saveButton_Click compares it with
      /// the box text to tell whether the user has retyped the key since then.
      /// </summary>
      private string _keyData = null;
      private PropertyList _rowDataFromDB = null;
      /// <summary>
      /// Reused for every add and update. GetUIData resets it before refilling it, so values from
      /// an earlier gather never leak into a later write.
      /// </summary>
      private PropertyList _rowData = new PropertyList();

      private InputLabel _keyColumnLabel = null;
      private InputTextBox _keyDataTextBox = null;
      private InputButton _loadButton = null;
      private InputButton _clearButton = null;

      public DBEditDataForm() {
         InitializeComponent();
      }

      /// <summary>
      /// Returns false if dataSource is null, if reading column info fails (after an error box), or
      /// if no key column exists and the user cancels the options dialog. In every other case it
      /// returns true.
      /// </summary>
      public bool Initialize(DataSourceManager dataManager, DataSourceModel dataSource, IWin32Window parent) {
         if (dataSource == null)
            return false;

         this._dataManager = dataManager;
         this._dataSource = dataSource;

         this._internalDataSource = new DataSourceModel();
         // Column info is retrieved on the copy, so a failure here leaves the caller's data source
         // untouched.
         this._internalDataSource.CopyProperties(this._dataSource);

         try {
            this.Cursor = Cursors.WaitCursor;
            this._internalDataSource.RetrieveColumnsInfo();
         } catch (Exception e) {
            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBSETTING_ERROR_RETRIEVECOLUMNFAIL", e.Message));
            return false;
         } finally {
            // Runs after the catch's early return as well, so the wait cursor never stays on.
            this.Cursor = Cursors.Default;
         }

         if (string.IsNullOrEmpty(this._internalDataSource.KeyColumn)) {
            // we need to have key column before the user can do anything
            return this.ModifyOptions(parent);
         }
         return true;
      }

      private void DBEditDataForm_Load(object sender, EventArgs e) {
         // The form's resource title acts as a format string whose {0} is filled with the database
         // name.
         this.Text = string.Format(this.Text, this._dataSource.DBName);

         this.InitializeUIColumnNames();
      }

      /// <summary>
      /// Also called directly with nulls after the panel is rebuilt. It does nothing until the key
      /// row controls exist.
      /// </summary>
      private void childPanel_ClientSizeChanged(object sender, EventArgs e) {
         if (this._keyColumnLabel == null || this._keyDataTextBox == null || this._loadButton == null)
            return;

         // Widens every data box to fill the row after the 200-pixel label, the Load button and a
         // scrollbar gap. For example, with client width 600, a 75-pixel button and a 17-pixel
         // scrollbar, the width is 600-200-75-17-30 = 278.
         int width = this.childPanel.ClientSize.Width - this._keyColumnLabel.Width - this._loadButton.Width - SystemInformation.VerticalScrollBarWidth - 30;
         foreach (InputTextBox tb in this._dataEntryTextBoxes) {
            tb.Width = width;
         }
      }

      private void _keyDataTextBox_TextChanged(object sender, EventArgs e) {
         this.UpdateControlStatus();
      }

      /// <summary>
      /// When the key box is valid, it loads the matching row into the boxes. If nothing comes
      /// back, it reports the key as not found both in the status label and in a message box.
      /// </summary>
      private void _loadButton_Click(object sender, EventArgs e) {
         if (this.GetUIData_KeyData(true)) {
            this._rowDataFromDB = this.DbGetRowData(this._keyData);
            if (this._rowDataFromDB != null) {
               this.UpdateUIData(this._rowDataFromDB);
            } else {
               this.SetStatus(ThisUtils.GetResourceString("DBEDITDATA_DATANOTFOUND", this._keyData), COLOR_DBFAILURE);
               GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("DBEDITDATA_STATUS_NOTFOUND", this._keyData));
            }
         }
      }

      private void _clearButton_Click(object sender, EventArgs e) {
         this.ClearData(false);
         this.ClearStatus();
      }

      /// <summary>
      /// A count of -1 from a failed count query falls into the not-found branch. A count above 1
      /// uses a second prompt that includes the number of matching rows.
      /// </summary>
      private void deleteButton_Click(object sender, EventArgs e) {
         if (!this.GetUIData_KeyData(true))
            return;

         int count = this.DbGetRowDataCount(this._keyData);
         if (count > 0) {
            string prompt = count == 1 ? ThisUtils.GetResourceString("DBEDITDATA_PROMPT_DELETE", this._keyData) : ThisUtils.GetResourceString("DBEDITDATA_PROMPT_DELETE2", this._keyData, count);
            if (GeneralUtility.YesToPrompt(this, prompt, false)) {
               if (this.DbDeleteRowData(this._keyData)) {
                  // Passing true also empties the key box, because that row no longer exists.
                  this.ClearData(true);
               }
            }
         } else {
            this.SetStatus(ThisUtils.GetResourceString("DBEDITDATA_STATUS_NOTFOUND", this._keyData), COLOR_DBFAILURE);
            GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("DBEDITDATA_DATANOTFOUND", this._keyData));
         }
      }

      /// <summary>
      /// Treats an existing key as a request to update and asks first. A count of -1 (query failed,
      /// error already shown) matches neither branch, so nothing is written.
      /// </summary>
      private void addNewButton_Click(object sender, EventArgs e) {
         if (!this.GetUIData(true))
            return;
         int count = this.DbGetRowDataCount(this._keyData);
         if (count > 0) {
            this.SetStatus(ThisUtils.GetResourceString("DBEDITDATA_STATUS_EXISTS", this._keyData), COLOR_NORMAL);
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DBEDITDATA_PROMPT_ADDNEWTOSAVE", this._keyData), false))
               this.DbUpdateRowData(this._keyData, this._rowData);
         } else if (count == 0) {
            // The key value typed for an auto-number column is not sent with the new row
            // (GetUIData skips auto columns), so the user is told the database will assign it.
            if (IsAutoNumberColumn(_keyDataTextBox)) {
               GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("DBEDITDATA_INFO_AUTONUMBERCOLUMN", this._internalDataSource.KeyColumn, this._keyData));
            }
            if (this.DbAddRowData(this._keyData, this._rowData)) {
               this.ClearData(false);
            }
         }
      }

      /// <summary>
      /// Asks first before saving a retyped key as a new row. If the key row has disappeared, it
      /// offers to add it. Otherwise it updates the row.
      /// </summary>
      private void saveButton_Click(object sender, EventArgs e) {
         string keyDataValue = this._keyDataTextBox.Text;
         // _keyData is null until a key has been read, and Equals(null) is false. So a first Save
         // on a fresh form always goes to the save-as-new prompt and then to addNewButton_Click.
         if (!keyDataValue.Equals(this._keyData)) {
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DBEDITDATA_PROMPT_SAVEASNEWDATA", keyDataValue), false)) {
               this.addNewButton_Click(sender, e);
            }
            return;
         }

         if (this.GetUIData(true)) {
            int count = this.DbGetRowDataCount(this._keyData);
            if (count == 0) {
               this.SetStatus(ThisUtils.GetResourceString("DBEDITDATA_STATUS_NOTFOUND", this._keyData), COLOR_NORMAL);
               if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DBEDITDATA_PROMPT_SAVETOADDNEW", this._keyData), false)) {
                  if (IsAutoNumberColumn(_keyDataTextBox)) {
                     GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("DBEDITDATA_INFO_AUTONUMBERCOLUMN", this._internalDataSource.KeyColumn, this._keyData));
                  }
                  if (this.DbAddRowData(this._keyData, this._rowData)) {
                     this.ClearData(false);
                  }
               }
            } else if (count > 0) {
               // A count of -1 (query failed) reaches neither branch, so no write happens.
               this.DbUpdateRowData(this._keyData, this._rowData);
            }
         }
      }

      /// <summary>
      /// The data entry panel is rebuilt whether the dialog returned OK or not.
      /// </summary>
      private void optionsButton_Click(object sender, EventArgs e) {
         this.ModifyOptions(this);
         this.InitializeUIColumnNames();
      }

      /// <summary>
      /// Checks one box against its column's oriontype from the PropertyList that CreateDataEntry
      /// stored in Tag. It sets ErrorText, which GetUIData later checks. Empty text always passes,
      /// so clearing a box removes its error. The event argument is never read, so passing null is
      /// harmless.
      /// </summary>
      private void dataEntryTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
         InputComponent ic = sender as InputComponent;
         if (ic != null && ic.Enabled) {
            PropertyList pl = ic.Tag as PropertyList;
            string type = pl.GetProperty("oriontype", string.Empty);
            string val = ic.Text.Trim();
            string message = string.Empty;

            if (!string.IsNullOrEmpty(val)) {
               if (type.Equals("I", StringComparison.OrdinalIgnoreCase)) {
                  long i;
                  if (!long.TryParse(val, out i)) {
                     message = ThisUtils.GetResourceString("DBEDITDATA_ERROR_INVALIDINTEGER");
                  }
               } else if (type.Equals("N", StringComparison.OrdinalIgnoreCase)) {
                  double d;
                  if (!double.TryParse(val, out d)) {
                     message = ThisUtils.GetResourceString("DBEDITDATA_ERROR_INVALIDNUMERIC");
                  }
               } else if (type.Equals("D", StringComparison.OrdinalIgnoreCase)) {
                  DateTime dt;
                  if (!DateTime.TryParse(val, out dt)) {
                     message = ThisUtils.GetResourceString("DBEDITDATA_ERROR_INVALIDDATETIME");
                  }
               }
            }

            // An empty message resets ErrorText and the status label, so a corrected entry clears
            // an earlier error.
            ic.ErrorText = message;
            if (!string.IsNullOrEmpty(message)) {
               this.SetStatus(message, COLOR_DBFAILURE);
            } else {
               this.ClearStatus();
            }
         }
      }

      /// <summary>
      /// Re-runs validation only when the box has been emptied, so an error left from earlier text
      /// disappears without waiting for another Validating event.
      /// </summary>
      private void dataEntryTextBox_LostFocus(object sender, EventArgs e) {
         InputComponent ic = sender as InputComponent;
         if (ic.Text == string.Empty) {
            // we clear the error
            dataEntryTextBox_Validating(sender, null);
         }
      }

      /// <summary>
      /// Enter moves focus to the next box and Shift+Enter to the previous one, selecting its text.
      /// Moving past the last box focuses the Add New button, while moving before the first box
      /// (index -1) does nothing.
      /// </summary>
      private void dataEntryTextBox_KeyUp(object sender, KeyEventArgs e) {
         if (e.KeyCode == Keys.Return) {

            InputTextBox itb = sender as InputTextBox;
            if (itb != null && itb.Enabled) {
               int index = _dataEntryTextBoxes.IndexOf(itb);
               if (e.Shift)
                  index--;
               else
                  index++;

               if (index >= 0 && index < _dataEntryTextBoxes.Count) {
                  _dataEntryTextBoxes[index].Focus();
                  _dataEntryTextBoxes[index].TextBox.SelectAll();
               } else if (index >= _dataEntryTextBoxes.Count) {
                  this.addNewButton.Focus();
               }
            }
         }
      }
      #region Private methods

      #region Data entry designer methods

      /// <summary>
      /// Edits the internal copy in a dialog. Only on OK is it copied back into the caller's data
      /// source and the manager saved. The result becomes Initialize's return value when no key
      /// column is set.
      /// </summary>
      private bool ModifyOptions(IWin32Window parent) {
         using (DBEditDataOptionsForm form = new DBEditDataOptionsForm()) {
            form.Initialize(this._internalDataSource);
            if (form.ShowDialog(parent) == DialogResult.OK) {
               // save back to data source
               this._dataSource.CopyProperties(this._internalDataSource);
               this._dataManager.Save();
               return true;
            }
         }
         return false;
      }

      private void InitializeUIColumnNames() {
         this.CreateDataEntry();
      }

      /// <summary>
      /// For example, ("H", 1) gives "H_1".
      /// </summary>
      private string GenerateControlName(string prefix, int index) {
         return string.Format("{0}_{1}", prefix, index);
      }

      /// <summary>
      /// Rebuilds the whole panel from scratch. It clears child controls and the box list first, so
      /// repeated calls after the options dialog do not add duplicate entries.
      /// </summary>
      private void CreateDataEntry() {
         this.childPanel.Controls.Clear();
         this._dataEntryTextBoxes.Clear();
         XmlSetting columnsInfo = this._internalDataSource.GetColumnsInfo(true);
         C1InputPanel inputPanel = new C1InputPanel {
            Dock = DockStyle.Fill
         };
         this.childPanel.Controls.Add(inputPanel);
         // Header rows are 4 pixels shorter than the Save button, and label rows match its height.
         int height = this.saveButton.Height - 4;
         int height2 = this.saveButton.Height;

         InputGroupHeader headerKey = new InputGroupHeader {
            Text = ThisUtils.GetResourceString("DBEDITDATA_TITLE_KEYCOLUMN"),
            TextAlign = HorizontalAlignment.Left,
            Collapsible = false,
            Name = this.GenerateControlName("H", 1),
            ElementHeight = height
         };
         inputPanel.Items.Add(headerKey);

         string keyColumn = this._internalDataSource.KeyColumn;

         InputGroupHeader headerData = new InputGroupHeader {
            Text = ThisUtils.GetResourceString("DBEDITDATA_TITLE_DATACOLUMNS"),
            TextAlign = HorizontalAlignment.Left,
            Collapsible = false,
            Name = this.GenerateControlName("H", 2),
            ElementHeight = height
         };
         inputPanel.Items.Add(headerData);

         // Column order comes from _dataSource, which holds the latest options because
         // ModifyOptions copies them back on OK.
         string[] editableColumns = this._dataSource.EditableColumns;
         int index = 0;
         foreach (string column in editableColumns) {
            index++;

            PropertyList props = columnsInfo.GetItem(column);

            InputLabel inputLabel = new InputLabel {
               Text = string.Format("{0}: ", column),
               Break = BreakType.None,
               VerticalAlign = InputContentAlignment.Far,
               AutoEllipsis = true,
               ToolTipText = column,
               Name = this.GenerateControlName(_nameLabelPrefix, index),
               Height = height2,
               Width = 200
            };
            InputTextBox inputTextBox = new InputTextBox {
               MaxLength = this.GetMaxLengthForInputBox(props),
               VerticalAlign = InputContentAlignment.Far,
               Break = BreakType.Row,
               Name = this.GenerateControlName(_dataTextBoxPrefix, index),
               Tag = props
            };
            inputTextBox.Validating += this.dataEntryTextBox_Validating;
            inputTextBox.LostFocus += this.dataEntryTextBox_LostFocus;
            inputTextBox.KeyUp += this.dataEntryTextBox_KeyUp;

            this._dataEntryTextBoxes.Add(inputTextBox);

            // The key column's label, box and Load button share one row. They are inserted at
            // positions 1-3, between the key header (position 0) and the data header, which was
            // appended earlier and is now pushed down.
            if (column.Equals(keyColumn, StringComparison.OrdinalIgnoreCase)) {
               this._keyColumnLabel = inputLabel;
               this._keyDataTextBox = inputTextBox;
               this._keyDataTextBox.TextChanged += this._keyDataTextBox_TextChanged;
               this._keyDataTextBox.Break = BreakType.None;
               this._loadButton = new InputButton {
                  Text = ThisUtils.GetResourceString("DBEDITDATA_TITLE_LOAD"),
               };
               this._loadButton.Click += this._loadButton_Click;
               this._loadButton.Break = BreakType.Row;
               this._loadButton.Width = this.saveButton.Width;
               inputPanel.Items.Insert(1, this._keyColumnLabel);
               inputPanel.Items.Insert(2, this._keyDataTextBox);
               inputPanel.Items.Insert(3, this._loadButton);
            } else {
               inputPanel.Items.Add(inputLabel);
               inputPanel.Items.Add(inputTextBox);
               // The Clear-all button shares a row with the second box in the list, but only when
               // that second column is not the key column.
               if (this._dataEntryTextBoxes.Count == 2) {
                  // add clear all button
                  inputTextBox.Break = BreakType.None;

                  this._clearButton = new InputButton {
                     Text = ThisUtils.GetResourceString("DBEDITDATA_TITLE_CLEARALL"),
                  };
                  this._clearButton.Click += this._clearButton_Click;
                  this._clearButton.Break = BreakType.Row;
                  this._clearButton.Width = this.saveButton.Width;
                  inputPanel.Items.Add(this._clearButton);
               }
               
               // Non-key auto-number columns are shown but disabled. The key box stays enabled
               // even for an auto-number key.
               if (IsAutoNumberColumn(inputTextBox)) {
                  inputLabel.Enabled = false;
                  inputTextBox.Enabled = false;
               }

            }

            if (IsAutoNumberColumn(inputTextBox)) {
               inputTextBox.ToolTipText = ThisUtils.GetResourceString("DBEDITDATA_TITLE_AUTONUMBERCOLUMN");
            }
         }

         // Estimated panel height is two headers plus one row per column. For example, with a
         // 23-pixel Save button and 5 columns: (19+8)*2 + 5*(23+2) = 179.
         int childHeight = (headerKey.ElementHeight + 8) * 2 + index * (height2 + 2);
         int thisHeight = this.Height + childHeight - this.childPanel.Height;
         // The form grows or shrinks by the difference between the estimate and the current panel
         // height. It is capped at the screen height minus 20.
         if (thisHeight > Screen.FromControl(this).Bounds.Height - 20)
            thisHeight = Screen.FromControl(this).Bounds.Height - 20;
         // Moves the form up by half of its growth so it stays centred, but not above the screen
         // top. For example, growing from 300 to 379 moves Top up by 79/2 = 39.
         int thisTop = this.Top - (thisHeight - this.Height) / 2;
         if (thisTop < 0)
            thisTop = 0;
         this.Height = thisHeight;
         this.Top = thisTop;

         // Sizes the new boxes and sets the Load button's enabled state without waiting for a
         // resize or text event.
         childPanel_ClientSizeChanged(null, null);
         this.UpdateControlStatus();
      }
      #endregion

      #region UI <-> Internal Data methods

      /// <summary>
      /// Validates the key box alone and stores its text in _keyData. A blank key is allowed only
      /// for an auto-number key column. On failure it shows the message, focuses the key box if
      /// enabled, and returns false. The prompt flag is not read.
      /// </summary>
      private bool GetUIData_KeyData(bool prompt) {
         InputTextBox invalidTextBox = null;
         try {
            this._keyData = this._keyDataTextBox.Text;
            if (string.IsNullOrWhiteSpace(this._keyData) && !IsAutoNumberColumn(this._keyDataTextBox)) {
               invalidTextBox = this._keyDataTextBox;
               throw new Exception(ThisUtils.GetResourceString("DBEDITDATA_ERROR_KEYDATABLANK"));
            }
            // ErrorText is whatever the last Validating run left on the key box.
            if (!string.IsNullOrEmpty(this._keyDataTextBox.ErrorText)) {
               invalidTextBox = this._keyDataTextBox;
               throw new Exception(ThisUtils.GetResourceString("DBEDITDATA_ERROR_INVALIDINPUT", this._keyDataTextBox.ErrorText));
            }
            return true;

         } catch (Exception ex) {
            if (!string.IsNullOrEmpty(ex.Message)) {
               GeneralUtility.ShowError(this, ex.Message);
            }
            if (invalidTextBox != null && invalidTextBox.Enabled) {
               invalidTextBox.Focus();
            }
         }
         return false;
      }

      /// <summary>
      /// Does the same key check as GetUIData_KeyData, then rejects the input if any box still has
      /// a validation error. Only after both checks pass does it rebuild _rowData, so a failed call
      /// leaves the previous row data in place.
      /// </summary>
      private bool GetUIData(bool prompt) {
         InputTextBox invalidTextBox = null;
         try {
            this._keyData = this._keyDataTextBox.Text;
            if (string.IsNullOrWhiteSpace(this._keyData) && !IsAutoNumberColumn(this._keyDataTextBox)) {
               invalidTextBox = this._keyDataTextBox;
               throw new Exception(ThisUtils.GetResourceString("DBEDITDATA_ERROR_KEYDATABLANK"));
            }
            foreach (InputTextBox inputBox in this._dataEntryTextBoxes) {
               if (!string.IsNullOrEmpty(inputBox.ErrorText)) {
                  invalidTextBox = inputBox;
                  throw new Exception(ThisUtils.GetResourceString("DBEDITDATA_ERROR_INVALIDINPUT", inputBox.ErrorText));
               }
            }

            this._rowData.Reset();
            string column;
            // Auto-number columns and empty boxes are left out, so an emptied box sends no value
            // for its column.
            foreach (InputTextBox inputBox in this._dataEntryTextBoxes) {
               if (!IsAutoNumberColumn(inputBox)) {
                  column = GetColumnNameFromInputBox(inputBox);
                  if (!string.IsNullOrEmpty(inputBox.Text)) {
                     this._rowData.SetProperty(column, inputBox.Text);
                  }
               }
            }
            return true;

         } catch (Exception ex) {
            if (!string.IsNullOrEmpty(ex.Message)) {
               GeneralUtility.ShowError(this, ex.Message);
            }
            if (invalidTextBox != null && invalidTextBox.Enabled) {
               invalidTextBox.Focus();
            }
         }
         return false;
      }

      /// <summary>
      /// Reads the "auto" flag from the column properties in Tag. Components without a PropertyList
      /// count as not auto-number.
      /// </summary>
      private bool IsAutoNumberColumn(InputComponent inputBox) {
         PropertyList props = inputBox.Tag as PropertyList;
         if (props != null) {
            return props.GetBoolProperty("auto", false);
         }
         return false;
      }

      /// <summary>
      /// The column name is the Id of the properties attached in CreateDataEntry. It is empty when
      /// Tag holds no PropertyList.
      /// </summary>
      private string GetColumnNameFromInputBox(InputComponent inputBox) {
         PropertyList props = inputBox.Tag as PropertyList;
         if (props != null) {
            return props.Id;
         }
         return string.Empty;
      }

      /// <summary>
      /// Maps column size (default 16) to a text limit by type. For I: up to 2 gives 5, up to 4
      /// gives 10, up to 8 gives 20, anything larger gives 24. For N: up to 4 gives 10 and up to 8
      /// gives 20, while larger sizes are kept as they are. D is always 22. Any other type keeps
      /// the size unchanged.
      /// </summary>
      private int GetMaxLengthForInputBox(PropertyList props) {
         int size = props.GetIntProperty("size", 16);
         string type = props.GetProperty("oriontype", string.Empty);
         if (type.Equals("I", StringComparison.OrdinalIgnoreCase)) {
            if (size <= 2)
               size = 5;
            else if (size <= 4)
               size = 10;
            else if (size <= 8)
               size = 20;
            else
               size = 24;
         } else if (type.Equals("N", StringComparison.OrdinalIgnoreCase)) {
            if (size <= 4)
               size = 10;
            else if (size <= 8)
               size = 20;
         } else if (type.Equals("D", StringComparison.OrdinalIgnoreCase)) {
            size = 22;
         }
         return size;
      }

      /// <summary>
      /// Every box, the key box included, is overwritten from rowData. Columns missing from the row
      /// become empty.
      /// </summary>
      private void UpdateUIData(PropertyList rowData) {
         this._keyDataTextBox.Text = this._keyData;
         string column;
         foreach (InputTextBox inputBox in this._dataEntryTextBoxes) {
            column = GetColumnNameFromInputBox(inputBox);
            inputBox.Text = rowData.GetProperty(column, string.Empty);
         }
      }
      #endregion

      #region Entry actions (DB related)
      /// <summary>
      /// Returns null after an error, which has already been shown. The caller treats null the same
      /// as a missing row.
      /// </summary>
      private PropertyList DbGetRowData(string keyData) {
         try {
            this.Cursor = Cursors.WaitCursor;
            using (DataSourceDBHelper dbHelper = this._internalDataSource.GetDBHelper()) {
               return dbHelper.GetDataRecord(this._internalDataSource.KeyColumn, keyData, null);
            }
         } catch (Exception ex) {
            this.SetStatus(ThisUtils.GetResourceString("DBEDITDATA_STATUS_LOADFAILURE", keyData), COLOR_DBFAILURE);
            GeneralUtility.ShowError(this, "Get data error - " + ex.Message);
         } finally {
            this.Cursor = Cursors.Default;
         }
         return null;
      }
      /// <summary>
      /// Returns -1 when the query throws, after an error box. Callers compare the count with 0, so
      /// -1 never takes the add or update paths.
      /// </summary>
      private int DbGetRowDataCount(string keyData) {
         try {
            this.Cursor = Cursors.WaitCursor;
            using (DataSourceDBHelper dbHelper = this._internalDataSource.GetDBHelper()) {
               return dbHelper.GetDataRecordCount(this._internalDataSource.KeyColumn, keyData);
            }
         } catch (Exception ex) {
            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBEDITDATA_ERROR_LOADERROR", keyData, ex.Message));
         } finally {
            this.Cursor = Cursors.Default;
         }
         return -1;
      }
      /// <summary>
      /// Only rowData is sent, so the key reaches the database only through the key column's own
      /// box value. For an auto-number key, the success message omits the key.
      /// </summary>
      private bool DbAddRowData(string keyData, PropertyList rowData) {
         try {
            this.Cursor = Cursors.WaitCursor;
            using (DataSourceDBHelper dbHelper = this._internalDataSource.GetDBHelper()) {
               dbHelper.AddDataRecord(rowData);

               string msg;
               if (IsAutoNumberColumn(_keyDataTextBox)) {
                  msg = ThisUtils.GetResourceString("DBEDITDATA_STATUS_ADDOK", string.Empty);
               } else {
                  msg = ThisUtils.GetResourceString("DBEDITDATA_STATUS_ADDOK", keyData);
               }
               this.SetStatus(msg, COLOR_DBSUCCESS);
            }
            return true;
         } catch (Exception ex) {
            this.SetStatus(ThisUtils.GetResourceString("DBEDITDATA_STATUS_ADDFAILURE", keyData), COLOR_DBFAILURE);
            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBEDITDATA_ERROR_ADDERROR", keyData, ex.Message));
         } finally {
            this.Cursor = Cursors.Default;
         }
         return false;
      }
      /// <summary>
      /// Writes to every row whose key column matches keyData, using the columns gathered in
      /// rowData.
      /// </summary>
      private bool DbUpdateRowData(string keyData, PropertyList rowData) {
         try {
            this.Cursor = Cursors.WaitCursor;
            using (DataSourceDBHelper dbHelper = this._internalDataSource.GetDBHelper()) {
               dbHelper.UpdateDataRecord(this._internalDataSource.KeyColumn, keyData, rowData);
               this.SetStatus(ThisUtils.GetResourceString("DBEDITDATA_STATUS_UPDATEOK", keyData), COLOR_DBSUCCESS);
            }
            return true;
         } catch (Exception ex) {
            this.SetStatus(ThisUtils.GetResourceString("DBEDITDATA_STATUS_UPDATEFAILURE", keyData), COLOR_DBFAILURE);
            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBEDITDATA_ERROR_UDPATEERROR", keyData, ex.Message));
         } finally {
            this.Cursor = Cursors.Default;
         }
         return false;
      }
      /// <summary>
      /// Reports success or failure in the status label and returns whether the delete call
      /// completed without throwing.
      /// </summary>
      private bool DbDeleteRowData(string keyData) {
         try {
            this.Cursor = Cursors.WaitCursor;
            using (DataSourceDBHelper dbHelper = this._internalDataSource.GetDBHelper()) {
               dbHelper.DeleteDataRecord(this._internalDataSource.KeyColumn, keyData);
               this.SetStatus(ThisUtils.GetResourceString("DBEDITDATA_STATUS_DELETEOK", keyData), COLOR_DBSUCCESS);
            }
            return true;
         } catch (Exception ex) {
            this.SetStatus(ThisUtils.GetResourceString("DBEDITDATA_STATUS_DELETEFAILURE", keyData), COLOR_DBFAILURE);
            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBEDITDATA_ERROR_DELETEERROR", keyData, ex.Message));
         } finally {
            this.Cursor = Cursors.Default;
         }
         return false;
      }
      #endregion

      /// <summary>
      /// Load is enabled only while the key box holds non-whitespace text.
      /// </summary>
      private void UpdateControlStatus() {
         if (this._loadButton != null && this._keyDataTextBox != null) {
            this._loadButton.Enabled = !string.IsNullOrWhiteSpace(this._keyDataTextBox.Text);
         }
      }

      /// <summary>
      /// The Clear-all button and a successful add pass false and keep the key. A successful delete
      /// passes true.
      /// </summary>
      private void ClearData(bool keyData) {
         if (keyData) {
            this._keyDataTextBox.Text = string.Empty;
         }
         // Every box other than the key box is cleared here; whether the key box is
         // cleared depends only on the keyData flag.
         for (int i=0; i<this._dataEntryTextBoxes.Count; i++) {
            if (this._dataEntryTextBoxes[i] != this._keyDataTextBox)
               this._dataEntryTextBoxes[i].Text = string.Empty;
         }
      }
      
      /// <summary>
      /// Also resets the colour to the normal text colour, so a later SetStatus call always sets
      /// its own colour.
      /// </summary>
      private void ClearStatus() {
         this.statusLabel.Text = string.Empty;
         this.statusLabel.ForeColor = SystemColors.ControlText;
      }
      private void SetStatus(string status, Color color) {
         this.statusLabel.ForeColor = color;
         this.statusLabel.Text = status;
      }

      #endregion
   }
}

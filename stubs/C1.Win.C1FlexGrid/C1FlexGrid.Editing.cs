// Stand-in for ComponentOne C1.Win.C1FlexGrid.C1FlexGrid: in-place editing and saving to files, written from
// the callers (008 InkUsageForm export and edits, PrinterCustomKeyboardForm's own editor, SyncMessageForm and
// 007 AutoDataServerSettingsForm combo lists).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid
    {
        #region Editing

        /// <summary>Starts editing the cursor cell; returns false when the cell may not be edited.</summary>
        public bool StartEditing()
        {
            return StartEditing(_row, _col);
        }

        public bool StartEditing(int row, int col)
        {
            if (_editor != null)
                EndEditing(false);
            if (row < _rows.Fixed || col < _cols.Fixed || row >= _rows.Count || col >= _cols.Count)
                return false;
            CellRange? merged = GetMergedRange(row, col);
            if (merged.HasValue)
            {
                row = merged.Value.TopRow;
                col = merged.Value.LeftCol;
            }
            if (!AllowEditing || !_cols[col].AllowEditing)
                return false;
            RowColEventHandler before = BeforeEdit;
            if (before != null)
            {
                RowColEventArgs args = new RowColEventArgs(row, col);
                before(this, args);
                if (args.Cancel)
                    return false;
            }
            ShowCell(row, col);
            EnsureLayout();

            string text = FormatValue(GetData(row, col));
            // A list starting with "..." is split into items like any other text here. C1FlexGrid
            // instead shows an ellipsis button for it.
            string comboList = !string.IsNullOrEmpty(_cols[col].ComboList) ? _cols[col].ComboList : ComboList;
            Control editor = _cols[col].Editor;
            if (editor == null && !string.IsNullOrEmpty(comboList))
            {
                ComboBox combo = new ComboBox();
                // A list starting with '|' also takes typed values.
                combo.DropDownStyle = comboList.StartsWith("|") ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                foreach (string item in comboList.Split('|'))
                {
                    if (item.Length > 0)
                        combo.Items.Add(item);
                }
                if (combo.DropDownStyle == ComboBoxStyle.DropDownList)
                    combo.SelectedIndex = combo.Items.IndexOf(text);
                else
                    combo.Text = text;
                combo.SelectionChangeCommitted += (s, e) => BeginInvoke((MethodInvoker)(() => EndEditing(false)));
                editor = combo;
            }
            else if (editor == null)
            {
                TextBox box = new TextBox();
                box.BorderStyle = System.Windows.Forms.BorderStyle.None;
                box.Text = text;
                editor = box;
            }
            else
            {
                editor.Text = text;
            }

            _editor = editor;
            _editRow = row;
            _editCol = col;
            Rectangle bounds = CellBounds(row, col);
            editor.Font = Font;
            if (editor.Parent != this)
                editor.Parent = this;
            editor.SetBounds(bounds.Left + 1, bounds.Top + 1, Math.Max(10, bounds.Width - 2), Math.Max(10, bounds.Height - 2));
            editor.KeyDown += Editor_KeyDown;
            editor.Leave += Editor_Leave;
            editor.Visible = true;
            editor.BringToFront();
            editor.Focus();
            TextBoxBase textBox = editor as TextBoxBase;
            if (textBox != null)
                textBox.SelectAll();
            return true;
        }

        /// <summary>Ends editing: the value typed is stored (cancel keeps the old one), then AfterEdit is raised.</summary>
        private void EndEditing(bool cancel)
        {
            // The typed text is converted and stored without StartEdit, ValidateEdit or ChangeEdit
            // events, which C1FlexGrid raises while editing. A handler cannot refuse a value here,
            // except BeforeEdit at the start.
            Control editor = _editor;
            if (editor == null)
                return;
            _editor = null;
            int row = _editRow, col = _editCol;
            editor.KeyDown -= Editor_KeyDown;
            editor.Leave -= Editor_Leave;
            string text = editor.Text;
            bool ownEditor = editor == _cols[col].Editor;
            bool refocus = editor.ContainsFocus;
            editor.Visible = false;
            if (!ownEditor)
            {
                Controls.Remove(editor);
                editor.Dispose();
            }
            if (refocus)
                Focus();
            Invalidate();
            if (cancel || row >= _rows.Count || col >= _cols.Count)
                return;

            object oldValue = GetData(row, col);
            object value;
            if (!TryConvert(text, _cols[col].DataType ?? (oldValue != null ? oldValue.GetType() : null), out value))
                return;
            if (!Equals(value, oldValue))
                SetData(row, col, value);
            RowColEventHandler after = AfterEdit;
            if (after != null)
                after(this, new RowColEventArgs(row, col));
        }

        /// <summary>Edited text keeps the type of the column (or of the cell's old value); text that does not convert is refused.</summary>
        private static bool TryConvert(string text, Type type, out object value)
        {
            value = text;
            if (type == null || type == typeof(string) || type == typeof(object))
                return true;
            if (text.Length == 0)
            {
                value = null;
                return true;
            }
            try
            {
                value = Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                EndEditing(true);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                EndEditing(false);
                e.Handled = true;
            }
        }

        private void Editor_Leave(object sender, EventArgs e)
        {
            EndEditing(false);
        }

        #endregion

        #region Saving

        /// <summary>Saves the cells as comma-separated text in the given encoding (with its byte-order mark).</summary>
        public void SaveGrid(string fileName, FileFormatEnum format, FileFlags flags, Encoding encoding)
        {
            // The format argument is not read: the stub always writes comma-separated text.
            // C1FlexGrid chooses the delimiter or file type from FileFormatEnum, for example tabs
            // for TextTab.
            using (StreamWriter writer = new StreamWriter(fileName, false, encoding))
            {
                foreach (List<string> line in ExportRows(flags))
                {
                    List<string> quoted = line.ConvertAll(QuoteCsv);
                    writer.Write(string.Join(",", quoted.ToArray()));
                    writer.Write("\r\n");
                }
            }
        }

        private static string QuoteCsv(string text)
        {
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Saves the cells as a worksheet of an Excel (SpreadsheetML) workbook. A workbook already in the file keeps
        /// its other sheets; a sheet of the same name is replaced.
        /// </summary>
        public void SaveExcel(string fileName, string sheetName, FileFlags flags)
        {
            // The stub writes an XML SpreadsheetML workbook and merges into one already in the
            // file. C1FlexGrid's SaveExcel writes a native Excel workbook file.
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            XDocument doc = null;
            if (File.Exists(fileName))
            {
                try
                {
                    doc = XDocument.Load(fileName);
                    if (doc.Root == null || doc.Root.Name != ss + "Workbook")
                        doc = null;
                }
                catch (System.Xml.XmlException)
                {
                    doc = null;
                }
            }
            if (doc == null)
            {
                doc = new XDocument(new XDeclaration("1.0", "utf-8", null),
                    new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""),
                    new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss.NamespaceName)));
            }
            foreach (XElement old in new List<XElement>(doc.Root.Elements(ss + "Worksheet")))
            {
                if ((string)old.Attribute(ss + "Name") == sheetName)
                    old.Remove();
            }

            XElement table = new XElement(ss + "Table");
            foreach (List<string> line in ExportRows(flags))
            {
                XElement row = new XElement(ss + "Row");
                foreach (string cell in line)
                {
                    double number = 0;
                    bool isNumber = cell.Length > 0 && double.TryParse(cell, NumberStyles.Float, CultureInfo.CurrentCulture, out number);
                    string data = isNumber ? number.ToString("R", CultureInfo.InvariantCulture) : cell;
                    row.Add(new XElement(ss + "Cell", new XElement(ss + "Data", new XAttribute(ss + "Type", isNumber ? "Number" : "String"), data)));
                }
                table.Add(row);
            }
            doc.Root.Add(new XElement(ss + "Worksheet", new XAttribute(ss + "Name", sheetName), table));
            doc.Save(fileName);
        }

        /// <summary>The cell texts to save: fixed cells only with IncludeFixedCells, hidden rows and columns left out with VisibleOnly.</summary>
        private IEnumerable<List<string>> ExportRows(FileFlags flags)
        {
            bool includeFixed = (flags & FileFlags.IncludeFixedCells) != 0;
            bool visibleOnly = (flags & FileFlags.VisibleOnly) != 0;
            for (int r = includeFixed ? 0 : _rows.Fixed; r < _rows.Count; r++)
            {
                if (visibleOnly && !_rows[r].Visible)
                    continue;
                List<string> line = new List<string>();
                for (int c = includeFixed ? 0 : _cols.Fixed; c < _cols.Count; c++)
                {
                    if (visibleOnly && !_cols[c].Visible)
                        continue;
                    line.Add(FormatValue(GetData(r, c)));
                }
                yield return line;
            }
        }

        #endregion
    }
}

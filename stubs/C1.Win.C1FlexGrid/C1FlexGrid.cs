// Stand-in for ComponentOne C1.Win.C1FlexGrid.C1FlexGrid, written from its callers (002 DBServerForm printer list,
// 007 AutoDataServerSettingsForm data assignments, 008 InkUsageForm, job monitor forms, SyncMessageForm,
// PrinterCustomKeyboardForm, PrinterConfigurationEditorForm). A grid control drawn by itself: fixed header rows
// and columns, cells of any object, named styles, merged ranges, an outline tree of node rows, selection by
// cell, range, row or list, sorting, in-place editing (text box, combo list or the column's own editor) with
// Before/AfterEdit and CellChanged, owner-drawn cells, and export to comma text or a SpreadsheetML workbook.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid.Util.BaseControls;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid : Control, ISupportInitialize
    {
        private readonly RowCollection _rows;
        private readonly ColumnCollection _cols;
        private readonly CellStyleCollection _styles;
        private readonly CellRangeCollection _mergedRanges;
        private readonly GridTree _tree;
        private readonly VScrollBar _vbar = new VScrollBar();
        private readonly HScrollBar _hbar = new HScrollBar();

        private int _updateCount;
        private bool _layoutValid;
        private List<int> _displayRows = new List<int>();   // visible scrollable rows, in order
        private int[] _displayPos = new int[0];              // row index -> position in _displayRows (-1 = not shown)
        private int[] _rowPrefix = new int[1];               // heights summed over _displayRows
        private int[] _colLeft = new int[1];                 // left edge of each column, from column 0
        private int _fixedHeight;
        private int _fixedWidth;
        private int _topIndex;
        private int _scrollX;

        private int _row = -1;
        private int _col = -1;
        private int _rowSel = -1;
        private int _colSel = -1;

        private Control _editor;
        private int _editRow = -1;
        private int _editCol = -1;

        private int _resizeCol = -1;
        private int _resizeStartX;
        private int _resizeStartWidth;

        private BorderStyleEnum _borderStyle = BorderStyleEnum.FixedSingle;
        private SortFlags _sortFlags;
        private Column _sortColumn;

        public C1FlexGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            _rows = new RowCollection(this);
            _cols = new ColumnCollection(this);
            _styles = new CellStyleCollection(this);
            _mergedRanges = new CellRangeCollection(this);
            _tree = new GridTree(this);
            AllowEditing = true;
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            AllowSorting = AllowSortingEnum.SingleColumn;
            AllowResizing = AllowResizingEnum.Columns;
            SelectionMode = SelectionModeEnum.Default;
            KeyActionEnter = KeyActionEnum.MoveDown;
            KeyActionTab = KeyActionEnum.None;
            FocusRect = FocusRectEnum.Light;
            _cols.Count = 10;
            _rows.Count = 50;
            _vbar.Visible = false;
            _hbar.Visible = false;
            _vbar.Scroll += (s, e) => { EndEditing(false); _topIndex = e.NewValue; Invalidate(); };
            _hbar.Scroll += (s, e) => { EndEditing(false); _scrollX = e.NewValue; Invalidate(); };
            Controls.Add(_vbar);
            Controls.Add(_hbar);
        }

        #region Properties

        public RowCollection Rows
        {
            get { return _rows; }
        }

        public ColumnCollection Cols
        {
            get { return _cols; }
        }

        public CellStyleCollection Styles
        {
            get { return _styles; }
        }

        public CellRangeCollection MergedRanges
        {
            get { return _mergedRanges; }
        }

        public GridTree Tree
        {
            get { return _tree; }
        }

        /// <summary>The value of a cell.</summary>
        public object this[int row, int col]
        {
            get { return GetData(row, col); }
            set { SetData(row, col, value); }
        }

        public bool AllowEditing { get; set; }

        public AllowSortingEnum AllowSorting { get; set; }

        /// <summary>
        /// AllowDragging is stored but never read in the stub, so columns and rows cannot be
        /// dragged as they can in C1FlexGrid.
        /// </summary>
        public AllowDraggingEnum AllowDragging { get; set; }

        public AllowMergingEnum AllowMerging
        {
            get { return _allowMerging; }
            set
            {
                _allowMerging = value;
                Invalidate();
            }
        }
        private AllowMergingEnum _allowMerging;

        public AllowResizingEnum AllowResizing { get; set; }

        public SelectionModeEnum SelectionMode
        {
            get { return _selectionMode; }
            set
            {
                _selectionMode = value;
                Invalidate();
            }
        }
        private SelectionModeEnum _selectionMode;

        /// <summary>The last visible column stretches to the grid's right edge.</summary>
        public bool ExtendLastCol
        {
            get { return _extendLastCol; }
            set
            {
                _extendLastCol = value;
                LayoutChanged();
            }
        }
        private bool _extendLastCol;

        public DrawModeEnum DrawMode { get; set; }

        public ShowThemedHeadersEnum ShowThemedHeaders { get; set; }

        /// <summary>
        /// VisualStyle and ShowThemedHeaders are kept but never read. Cells and headers are always
        /// painted with the plain colours in DrawCellParts, whatever style is chosen.
        /// </summary>
        public VisualStyle VisualStyle { get; set; }

        public HighLightEnum HighLight { get; set; }

        public FocusRectEnum FocusRect { get; set; }

        /// <summary>
        /// ClipboardCopyMode is stored and never read. Unlike C1FlexGrid, Ctrl+C copies nothing
        /// from the grid here.
        /// </summary>
        public ClipboardCopyModeEnum ClipboardCopyMode { get; set; }

        /// <summary>What Enter does: move down (default) or nothing.</summary>
        public KeyActionEnum KeyActionEnter { get; set; }

        /// <summary>What Tab does: leave the grid (None) or move across.</summary>
        public KeyActionEnum KeyActionTab { get; set; }

        /// <summary>Choices offered when editing cells of columns without a ComboList of their own.</summary>
        public string ComboList { get; set; }

        /// <summary>Style text kept from the form's resources.</summary>
        public string StyleInfo { get; set; }

        /// <summary>Column layout from the form's resources: "count,fixed" (e.g. "15,1").</summary>
        public string ColumnInfo
        {
            get { return string.Format(CultureInfo.InvariantCulture, "{0},{1}", _cols.Count, _cols.Fixed); }
            set
            {
                // Only the first two comma-separated numbers, the column count and the fixed
                // count, are read. Any further fields, such as per-column settings written by the
                // designer, are ignored here and lost on the getter's round trip.
                string[] parts = (value ?? string.Empty).Split(',');
                int count, fixedCols;
                if (parts.Length > 0 && int.TryParse(parts[0].Trim(), out count))
                    _cols.Count = count;
                if (parts.Length > 1 && int.TryParse(parts[1].Trim(), out fixedCols))
                    _cols.Fixed = fixedCols;
            }
        }

        public BorderStyleEnum BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                if (IsHandleCreated)
                    RecreateHandle();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (_borderStyle == BorderStyleEnum.FixedSingle)
                    cp.Style |= 0x00800000;      // WS_BORDER
                else if (_borderStyle == BorderStyleEnum.Light3D)
                    cp.ExStyle |= 0x00000200;    // WS_EX_CLIENTEDGE
                return cp;
            }
        }

        /// <summary>The cursor row (-1 for none).</summary>
        public int Row
        {
            get { return _row; }
            set { MoveCursor(value, _col < 0 ? Math.Min(_cols.Fixed, _cols.Count - 1) : _col, true); }
        }

        /// <summary>The cursor column.</summary>
        public int Col
        {
            get { return _col; }
            set { MoveCursor(_row, value, true); }
        }

        public CellRange Selection
        {
            get { return new CellRange(_row, _col, _rowSel < 0 ? _row : _rowSel, _colSel < 0 ? _col : _colSel); }
        }

        /// <summary>The first scrollable row shown.</summary>
        public int TopRow
        {
            get
            {
                EnsureLayout();
                return _topIndex < _displayRows.Count ? _displayRows[_topIndex] : _rows.Fixed;
            }
            set
            {
                EnsureLayout();
                int pos = NearestDisplayPos(value);
                if (pos >= 0)
                    ScrollToIndex(pos);
            }
        }

        /// <summary>The last row shown (partly or wholly).</summary>
        public int BottomRow
        {
            get
            {
                EnsureLayout();
                int height = DataArea.Height - _fixedHeight;
                int last = _topIndex;
                for (int i = _topIndex; i < _displayRows.Count; i++)
                {
                    last = i;
                    if (_rowPrefix[i + 1] - _rowPrefix[_topIndex] >= height)
                        break;
                }
                return last < _displayRows.Count ? _displayRows[last] : _rows.Count - 1;
            }
        }

        /// <summary>The column the rows were last sorted on (null when not sorted).</summary>
        public Column SortColumn
        {
            get { return _sortColumn; }
        }

        /// <summary>The last sort as text: the column index and the direction.</summary>
        public string SortDefinition
        {
            get { return _sortColumn == null ? string.Empty : _sortColumn.Index.ToString(CultureInfo.InvariantCulture) + " " + _sortFlags; }
        }

        #endregion

        #region Events

        public event RangeEventHandler BeforeRowColChange;

        public event RangeEventHandler AfterRowColChange;

        public event EventHandler RowColChange;

        public event RangeEventHandler AfterSelChange;

        public event RowColEventHandler BeforeEdit;

        public event RowColEventHandler AfterEdit;

        /// <summary>A cell's value was set (by code or by an edit).</summary>
        public event RowColEventHandler CellChanged;

        public event OwnerDrawCellEventHandler OwnerDrawCell;

        #endregion

        #region Data

        public object GetData(int row, int col)
        {
            return _rows[row][col];
        }

        public void SetData(int row, int col, object value)
        {
            if (col < 0 || col >= _cols.Count)
                throw new ArgumentOutOfRangeException("col");
            Row r = _rows[row];
            r.PutCell(col, value);
            Invalidate();
            RowColEventHandler handler = CellChanged;
            if (handler != null)
                handler(this, new RowColEventArgs(row, col));
        }

        /// <summary>Adds a row whose cells are the tab-separated parts of the text, from column 0.</summary>
        public Row AddItem(string item)
        {
            Row row = _rows.Add();
            string[] parts = (item ?? string.Empty).Split('\t');
            for (int c = 0; c < parts.Length && c < _cols.Count; c++)
                SetData(row.Index, c, parts[c]);
            return row;
        }

        public void SetCellStyle(int row, int col, CellStyle style)
        {
            _rows[row].SetCellStyle(col, style);
            Invalidate();
        }

        public void SetCellImage(int row, int col, Image image)
        {
            _rows[row].SetCellImage(col, image);
            Invalidate();
        }

        public CellRange GetCellRange(int row1, int col1, int row2, int col2)
        {
            return new CellRange(row1, col1, row2, col2);
        }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            if (_updateCount > 0)
                _updateCount--;
            if (_updateCount == 0)
                LayoutChanged();
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        /// <summary>Sorts the scrollable rows on a column's values (numbers as numbers, empty cells first).</summary>
        public void Sort(SortFlags flags, int col)
        {
            EndEditing(false);
            List<Row> list = _rows.List;
            int start = Math.Min(_rows.Fixed, list.Count);
            Row cursorRow = _row >= 0 && _row < list.Count ? list[_row] : null;
            List<Row> data = list.GetRange(start, list.Count - start);
            // Stable: rows with equal values keep their order.
            List<KeyValuePair<int, Row>> keyed = new List<KeyValuePair<int, Row>>();
            for (int i = 0; i < data.Count; i++)
                keyed.Add(new KeyValuePair<int, Row>(i, data[i]));
            keyed.Sort((a, b) =>
            {
                int cmp = CompareValues(a.Value[col], b.Value[col]);
                // Only a value equal to Descending reverses the order; any other flags value sorts
                // ascending. Comparison is always case-insensitive and numeric where both values
                // parse, whatever other SortFlags bits are set.
                if (flags == SortFlags.Descending)
                    cmp = -cmp;
                return cmp != 0 ? cmp : a.Key.CompareTo(b.Key);
            });
            for (int i = 0; i < keyed.Count; i++)
                list[start + i] = keyed[i].Value;
            _sortColumn = _cols[col];
            _sortFlags = flags;
            if (cursorRow != null)
                _row = _rowSel = list.IndexOf(cursorRow);
            RowsChanged();
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || (a is string && ((string)a).Length == 0))
                return b == null || (b is string && ((string)b).Length == 0) ? 0 : -1;
            if (b == null || (b is string && ((string)b).Length == 0))
                return 1;
            double da, db;
            if (double.TryParse(Convert.ToString(a, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out da)
                && double.TryParse(Convert.ToString(b, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out db))
                return da.CompareTo(db);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion

        #region Sizes

        public void AutoSizeCol(int col)
        {
            AutoSizeCol(col, 0);
        }

        /// <summary>Sets a column's width to its widest cell plus extraSpace pixels.</summary>
        public void AutoSizeCol(int col, int extraSpace)
        {
            if (col < 0 || col >= _cols.Count)
                return;
            int width = 0;
            for (int r = 0; r < _rows.Count; r++)
            {
                if (!_rows[r].Visible)
                    continue;
                CellRange? merged = GetMergedRange(r, col);
                if (merged.HasValue && merged.Value.LeftCol != merged.Value.RightCol)
                    continue;
                width = Math.Max(width, MeasureCell(r, col));
            }
            _cols[col].Width = width + extraSpace;
        }

        public void AutoSizeCols()
        {
            AutoSizeCols(0, _cols.Count - 1, 0);
        }

        public void AutoSizeCols(int extraSpace)
        {
            AutoSizeCols(0, _cols.Count - 1, extraSpace);
        }

        public void AutoSizeCols(int col1, int col2, int extraSpace)
        {
            BeginUpdate();
            try
            {
                for (int c = Math.Max(0, col1); c <= col2 && c < _cols.Count; c++)
                    AutoSizeCol(c, extraSpace);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>Sets the rows' heights to fit the text of the given cells (wrapped to the column width) plus extraSpace.</summary>
        public void AutoSizeRows(int row1, int col1, int row2, int col2, int extraSpace, AutoSizeFlags flags)
        {
            // The flags argument is never read. Options such as AutoSizeFlags.SameSize make no
            // difference here, unlike in C1FlexGrid.
            BeginUpdate();
            try
            {
                for (int r = Math.Max(0, row1); r <= row2 && r < _rows.Count; r++)
                {
                    int height = _rows.DefaultSize;
                    for (int c = Math.Max(0, col1); c <= col2 && c < _cols.Count; c++)
                    {
                        string text = FormatValue(GetData(r, c));
                        if (text.Length == 0)
                            continue;
                        Size size = TextRenderer.MeasureText(text, Font, new Size(Math.Max(1, _cols[c].WidthDisplay - 4), int.MaxValue),
                            TextFormatFlags.WordBreak);
                        height = Math.Max(height, size.Height + 4 + extraSpace);
                    }
                    _rows[r].Height = height;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        private int MeasureCell(int row, int col)
        {
            string text = FormatValue(GetData(row, col));
            Image image = _rows[row].GetCellImage(col);
            int width = 0;
            if (text.Length > 0 && (image == null || _cols[col].ImageAndText))
                width = TextRenderer.MeasureText(text, Font).Width;
            if (image != null)
                width += image.Width + 2;
            if (col == _tree.Column && row >= _rows.Fixed)
                width += TreeIndent(row);
            return width + 6;
        }

        #endregion

        #region Selection

        /// <summary>Moves the cursor to a cell and selects it.</summary>
        public void Select(int row, int col)
        {
            if (_selectionMode == SelectionModeEnum.ListBox)
            {
                foreach (Row r in _rows.List)
                    r.SelectedFlag = false;
                if (row >= 0 && row < _rows.Count)
                    _rows[row].SelectedFlag = true;
            }
            CellRange old = Selection;
            bool moved = MoveCursor(row, col, true);
            Invalidate();
            if (moved || _selectionMode == SelectionModeEnum.ListBox)
                RaiseSelChange(old);
        }

        internal bool IsRowSelected(Row row)
        {
            int index = row.Index;
            if (_selectionMode == SelectionModeEnum.ListBox)
                return row.SelectedFlag;
            if (_row < 0)
                return false;
            return Selection.ContainsRow(index);
        }

        internal void SetRowSelected(Row row, bool value)
        {
            CellRange old = Selection;
            if (_selectionMode == SelectionModeEnum.ListBox)
            {
                if (row.SelectedFlag == value)
                    return;
                row.SelectedFlag = value;
                Invalidate();
                RaiseSelChange(old);
            }
            else if (value)
            {
                Select(row.Index, _col < 0 ? _cols.Fixed : _col);
            }
            else if (IsRowSelected(row))
            {
                Row = -1;
            }
        }

        /// <summary>Moves the cursor; BeforeRowColChange may refuse it. Returns true when it moved.</summary>
        private bool MoveCursor(int row, int col, bool collapseSelection)
        {
            if (row >= _rows.Count)
                row = _rows.Count - 1;
            if (col >= _cols.Count)
                col = _cols.Count - 1;
            if (row == _row && col == _col && (!collapseSelection || (_rowSel == row && _colSel == col)))
                return false;
            EndEditing(false);
            CellRange oldRange = Selection;
            CellRange newRange = new CellRange(row, col, row, col);
            RangeEventHandler before = BeforeRowColChange;
            if (before != null)
            {
                RangeEventArgs args = new RangeEventArgs(oldRange, newRange);
                before(this, args);
                if (args.Cancel)
                    return false;
            }
            bool changed = row != _row || col != _col;
            _row = row;
            _col = col;
            if (collapseSelection)
            {
                _rowSel = row;
                _colSel = col;
            }
            if (row >= 0)
                ShowCell(row, col);
            Invalidate();
            if (changed)
            {
                RangeEventHandler after = AfterRowColChange;
                if (after != null)
                    after(this, new RangeEventArgs(oldRange, newRange));
                EventHandler rowColChange = RowColChange;
                if (rowColChange != null)
                    rowColChange(this, EventArgs.Empty);
            }
            return true;
        }

        private void RaiseSelChange(CellRange oldRange)
        {
            RangeEventHandler handler = AfterSelChange;
            if (handler != null)
                handler(this, new RangeEventArgs(oldRange, Selection));
        }

        private bool IsCellSelected(int row, int col)
        {
            if (row < _rows.Fixed || col < _cols.Fixed)
                return false;
            switch (_selectionMode)
            {
                case SelectionModeEnum.ListBox:
                    return _rows[row].SelectedFlag;
                case SelectionModeEnum.Row:
                    return row == _row;
                case SelectionModeEnum.Cell:
                    return row == _row && col == _col;
                default:
                    return _row >= 0 && Selection.Contains(row, col);
            }
        }

        #endregion

        #region Hit test and scrolling

        /// <summary>The row and column under a point of the grid.</summary>
        public HitTestInfo HitTest(int x, int y)
        {
            EnsureLayout();
            return new HitTestInfo(RowAt(y), ColAt(x), new Point(x, y));
        }

        private int RowAt(int y)
        {
            Rectangle area = DataArea;
            if (y < 0 || y >= area.Height)
                return -1;
            int top = 0;
            for (int r = 0; r < _rows.Fixed && r < _rows.Count; r++)
            {
                if (!_rows[r].Visible)
                    continue;
                int h = _rows[r].HeightDisplay;
                if (y < top + h)
                    return r;
                top += h;
            }
            for (int i = _topIndex; i < _displayRows.Count; i++)
            {
                int bottom = _fixedHeight + _rowPrefix[i + 1] - _rowPrefix[_topIndex];
                if (y < bottom)
                    return _displayRows[i];
            }
            return -1;
        }

        private int ColAt(int x)
        {
            Rectangle area = DataArea;
            if (x < 0 || x >= area.Width)
                return -1;
            for (int c = 0; c < _cols.Count; c++)
            {
                Rectangle r = ColumnBounds(c);
                if (r.Width > 0 && x >= r.Left && x < r.Right)
                    return c;
            }
            return -1;
        }

        private void ShowCell(int row, int col)
        {
            EnsureLayout();
            if (row >= _rows.Fixed && row < _displayPos.Length)
            {
                int pos = _displayPos[row];
                if (pos >= 0)
                {
                    if (pos < _topIndex)
                        ScrollToIndex(pos);
                    else
                    {
                        int height = DataArea.Height - _fixedHeight;
                        while (_topIndex < pos && _rowPrefix[pos + 1] - _rowPrefix[_topIndex] > height)
                            _topIndex++;
                        UpdateScrollBars();
                    }
                }
            }
            if (col >= _cols.Fixed && col < _cols.Count)
            {
                int left = _colLeft[col] - _fixedWidth;
                int right = _colLeft[col + 1] - _fixedWidth;
                int width = DataArea.Width - _fixedWidth;
                if (left < _scrollX)
                    _scrollX = left;
                else if (right - _scrollX > width)
                    _scrollX = Math.Min(left, right - width);
                UpdateScrollBars();
            }
        }

        private void ScrollToIndex(int pos)
        {
            _topIndex = Math.Max(0, Math.Min(pos, MaxTopIndex()));
            UpdateScrollBars();
            Invalidate();
        }

        private int MaxTopIndex()
        {
            int height = DataArea.Height - _fixedHeight;
            int total = _rowPrefix[_displayRows.Count];
            for (int i = 0; i < _displayRows.Count; i++)
            {
                if (total - _rowPrefix[i] <= height)
                    return i;
            }
            return Math.Max(0, _displayRows.Count - 1);
        }

        private int NearestDisplayPos(int row)
        {
            for (int i = 0; i < _displayRows.Count; i++)
            {
                if (_displayRows[i] >= row)
                    return i;
            }
            return _displayRows.Count - 1;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            EnsureLayout();
            EndEditing(false);
            ScrollToIndex(_topIndex - Math.Sign(e.Delta) * 3);
        }

        #endregion

        #region Layout

        internal void LayoutChanged()
        {
            _layoutValid = false;
            if (_updateCount == 0)
            {
                EnsureLayout();
                Invalidate();
            }
        }

        internal void RowsChanged()
        {
            if (_row >= _rows.Count)
                _row = _rowSel = -1;
            LayoutChanged();
        }

        public new void Invalidate()
        {
            if (_updateCount == 0)
                base.Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutChanged();
        }

        /// <summary>The cell area: the client area less the scroll bars shown.</summary>
        private Rectangle DataArea
        {
            get
            {
                Rectangle r = ClientRectangle;
                if (_vbar.Visible)
                    r.Width -= _vbar.Width;
                if (_hbar.Visible)
                    r.Height -= _hbar.Height;
                return r;
            }
        }

        private void EnsureLayout()
        {
            if (_layoutValid)
                return;
            _layoutValid = true;

            // Rows: fixed rows on top; scrollable rows shown unless hidden or inside a collapsed node.
            _fixedHeight = 0;
            for (int r = 0; r < _rows.Fixed && r < _rows.Count; r++)
            {
                if (_rows[r].Visible)
                    _fixedHeight += _rows[r].HeightDisplay;
            }
            _displayRows = new List<int>();
            _displayPos = new int[_rows.Count];
            int collapsedLevel = int.MaxValue;
            for (int r = 0; r < _rows.Count; r++)
            {
                _displayPos[r] = -1;
                if (r < _rows.Fixed)
                    continue;
                Row row = _rows[r];
                if (row.IsNode && row.Node.Level <= collapsedLevel)
                    collapsedLevel = int.MaxValue;
                if (collapsedLevel != int.MaxValue || !row.Visible)
                    continue;
                _displayPos[r] = _displayRows.Count;
                _displayRows.Add(r);
                if (row.IsNode && !row.Node.Expanded)
                    collapsedLevel = row.Node.Level;
            }
            _rowPrefix = new int[_displayRows.Count + 1];
            for (int i = 0; i < _displayRows.Count; i++)
                _rowPrefix[i + 1] = _rowPrefix[i] + _rows[_displayRows[i]].HeightDisplay;

            LayoutColumns();
            UpdateScrollBars();
            LayoutColumns();
        }

        private void LayoutColumns()
        {
            _colLeft = new int[_cols.Count + 1];
            int lastVisible = -1;
            for (int c = 0; c < _cols.Count; c++)
            {
                _colLeft[c + 1] = _colLeft[c] + (_cols[c].Visible ? _cols[c].WidthDisplay : 0);
                if (_cols[c].Visible)
                    lastVisible = c;
            }
            _fixedWidth = _colLeft[Math.Min(_cols.Fixed, _cols.Count)];
            int areaWidth = ClientRectangle.Width - (_vbar.Visible ? _vbar.Width : 0);
            if (_extendLastCol && lastVisible >= 0 && _colLeft[_cols.Count] < areaWidth)
            {
                int extra = areaWidth - _colLeft[_cols.Count];
                for (int c = lastVisible + 1; c <= _cols.Count; c++)
                    _colLeft[c] += extra;
            }
        }

        private void UpdateScrollBars()
        {
            Rectangle client = ClientRectangle;
            int totalHeight = _fixedHeight + _rowPrefix[_displayRows.Count];
            int totalWidth = _colLeft[_cols.Count];
            bool needV = totalHeight > client.Height;
            bool needH = totalWidth > client.Width - (needV ? _vbar.Width : 0);
            if (needH && !needV)
                needV = totalHeight > client.Height - _hbar.Height;
            _vbar.Visible = needV;
            _hbar.Visible = needH;
            Rectangle area = DataArea;
            if (needV)
            {
                _vbar.SetBounds(client.Right - _vbar.Width, 0, _vbar.Width, area.Height);
                int pageRows = Math.Max(1, CountRowsFitting(area.Height - _fixedHeight));
                _vbar.Minimum = 0;
                _vbar.LargeChange = pageRows;
                _vbar.SmallChange = 1;
                _vbar.Maximum = Math.Max(0, _displayRows.Count - 1);
                _topIndex = Math.Max(0, Math.Min(_topIndex, MaxTopIndex()));
                _vbar.Value = Math.Min(_topIndex, _vbar.Maximum);
            }
            else
            {
                _topIndex = 0;
            }
            if (needH)
            {
                _hbar.SetBounds(0, client.Bottom - _hbar.Height, area.Width, _hbar.Height);
                int page = Math.Max(1, area.Width - _fixedWidth);
                _hbar.Minimum = 0;
                _hbar.LargeChange = page;
                _hbar.SmallChange = 20;
                _hbar.Maximum = Math.Max(0, totalWidth - _fixedWidth - 1);
                _scrollX = Math.Max(0, Math.Min(_scrollX, totalWidth - _fixedWidth - page));
                _hbar.Value = Math.Min(_scrollX, _hbar.Maximum);
            }
            else
            {
                _scrollX = 0;
            }
        }

        private int CountRowsFitting(int height)
        {
            int count = 0;
            for (int i = _topIndex; i < _displayRows.Count; i++)
            {
                if (_rowPrefix[i + 1] - _rowPrefix[_topIndex] > height)
                    break;
                count++;
            }
            return count;
        }

        /// <summary>Top edge and height of a row on screen (height 0 when the row is not laid out).</summary>
        private void RowPlace(int row, out int top, out int height)
        {
            if (row < _rows.Fixed)
            {
                top = 0;
                for (int r = 0; r < row; r++)
                {
                    if (_rows[r].Visible)
                        top += _rows[r].HeightDisplay;
                }
                height = _rows[row].Visible ? _rows[row].HeightDisplay : 0;
                return;
            }
            int pos = row < _displayPos.Length ? _displayPos[row] : -1;
            if (pos < 0)
            {
                top = 0;
                height = 0;
                return;
            }
            top = _fixedHeight + _rowPrefix[pos] - _rowPrefix[_topIndex];
            height = _rowPrefix[pos + 1] - _rowPrefix[pos];
        }

        private Rectangle ColumnBounds(int col)
        {
            int left = _colLeft[col];
            int width = _colLeft[col + 1] - left;
            if (col >= _cols.Fixed)
                left -= _scrollX;
            return new Rectangle(left, 0, width, 0);
        }

        /// <summary>The screen rectangle of a cell or of the merged range around it.</summary>
        private Rectangle CellBounds(int row, int col)
        {
            CellRange? merged = GetMergedRange(row, col);
            CellRange range = merged ?? new CellRange(row, col, row, col);
            int top = int.MaxValue, bottom = int.MinValue;
            for (int r = range.TopRow; r <= range.BottomRow; r++)
            {
                int t, h;
                RowPlace(r, out t, out h);
                if (h == 0)
                    continue;
                top = Math.Min(top, t);
                bottom = Math.Max(bottom, t + h);
            }
            int left = int.MaxValue, right = int.MinValue;
            for (int c = range.LeftCol; c <= range.RightCol; c++)
            {
                Rectangle cb = ColumnBounds(c);
                if (cb.Width == 0)
                    continue;
                left = Math.Min(left, cb.Left);
                right = Math.Max(right, cb.Right);
            }
            if (top == int.MaxValue || left == int.MaxValue)
                return Rectangle.Empty;
            return new Rectangle(left, top, right - left, bottom - top);
        }

        /// <summary>The merged range a cell belongs to (null when the cell stands alone).</summary>
        private CellRange? GetMergedRange(int row, int col)
        {
            // Every mode other than None applies the MergedRanges list first. Only Free adds
            // automatic merging, and only for vertical runs within a column. Modes such as
            // FixedOnly or RestrictCols compute no automatic merges here, and rows are never
            // merged across columns as C1FlexGrid does for rows that allow merging.
            if (_allowMerging == AllowMergingEnum.None)
                return null;
            CellRange? custom = _mergedRanges.Find(row, col);
            if (custom.HasValue)
                return custom;
            if (_allowMerging != AllowMergingEnum.Free || row < _rows.Fixed || !_cols[col].AllowMerging)
                return null;
            // Free merging: equal neighbouring values in a column that allows merging.
            string text = FormatValue(GetData(row, col));
            if (text.Length == 0)
                return null;
            int top = row, bottom = row;
            while (top - 1 >= _rows.Fixed && FormatValue(GetData(top - 1, col)) == text)
                top--;
            while (bottom + 1 < _rows.Count && FormatValue(GetData(bottom + 1, col)) == text)
                bottom++;
            if (top == bottom)
                return null;
            return new CellRange(top, col, bottom, col);
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            Graphics g = e.Graphics;
            Rectangle area = DataArea;
            using (Brush back = new SolidBrush(BackColor))
                g.FillRectangle(back, area);

            // Scrollable cells, then the fixed rows above them, the fixed columns left of them, and the corner.
            PaintBand(g, Rectangle.FromLTRB(_fixedWidth, _fixedHeight, area.Right, area.Bottom), false, false);
            PaintBand(g, Rectangle.FromLTRB(_fixedWidth, 0, area.Right, Math.Min(_fixedHeight, area.Bottom)), true, false);
            PaintBand(g, Rectangle.FromLTRB(0, _fixedHeight, Math.Min(_fixedWidth, area.Right), area.Bottom), false, true);
            PaintBand(g, Rectangle.FromLTRB(0, 0, Math.Min(_fixedWidth, area.Right), Math.Min(_fixedHeight, area.Bottom)), true, true);

            if (_vbar.Visible && _hbar.Visible)
                g.FillRectangle(SystemBrushes.Control, area.Right, area.Bottom, ClientRectangle.Right - area.Right, ClientRectangle.Bottom - area.Bottom);
        }

        private void PaintBand(Graphics g, Rectangle clip, bool fixedRows, bool fixedCols)
        {
            if (clip.Width <= 0 || clip.Height <= 0)
                return;
            GraphicsState state = g.Save();
            g.SetClip(clip);
            List<int> rows = new List<int>();
            if (fixedRows)
            {
                for (int r = 0; r < _rows.Fixed && r < _rows.Count; r++)
                    rows.Add(r);
            }
            else
            {
                for (int i = _topIndex; i < _displayRows.Count; i++)
                {
                    rows.Add(_displayRows[i]);
                    if (_fixedHeight + _rowPrefix[i + 1] - _rowPrefix[_topIndex] >= clip.Bottom)
                        break;
                }
            }
            int c0 = fixedCols ? 0 : Math.Min(_cols.Fixed, _cols.Count);
            int c1 = fixedCols ? Math.Min(_cols.Fixed, _cols.Count) : _cols.Count;
            HashSet<CellRange> drawn = new HashSet<CellRange>();
            foreach (int r in rows)
            {
                for (int c = c0; c < c1; c++)
                {
                    Rectangle colBounds = ColumnBounds(c);
                    if (colBounds.Width == 0 || colBounds.Right <= clip.Left || colBounds.Left >= clip.Right)
                        continue;
                    CellRange? merged = GetMergedRange(r, c);
                    int row = r, col = c;
                    if (merged.HasValue)
                    {
                        if (!drawn.Add(merged.Value))
                            continue;
                        row = merged.Value.TopRow;
                        col = merged.Value.LeftCol;
                    }
                    Rectangle bounds = CellBounds(r, c);
                    if (bounds.IsEmpty)
                        continue;
                    PaintCell(g, row, col, bounds);
                }
            }
            g.Restore(state);
        }

        private void PaintCell(Graphics g, int row, int col, Rectangle bounds)
        {
            Image image = _rows[row].GetCellImage(col);
            string text = FormatValue(GetData(row, col));
            if (image != null && !_cols[col].ImageAndText)
                text = string.Empty;
            OwnerDrawCellEventArgs args = new OwnerDrawCellEventArgs(this, g, row, col, bounds, CellStyleOf(row, col), text, image);
            if (DrawMode == DrawModeEnum.OwnerDraw)
            {
                OwnerDrawCellEventHandler handler = OwnerDrawCell;
                if (handler != null)
                    handler(this, args);
            }
            if (!args.Handled)
                DrawCellParts(args, DrawCellFlags.All);
        }

        private CellStyle CellStyleOf(int row, int col)
        {
            return _rows[row].GetCellStyle(col) ?? _cols[col].Style;
        }

        internal void DrawCellParts(OwnerDrawCellEventArgs e, DrawCellFlags flags)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            int row = e.Row, col = e.Col;
            bool fixedCell = row < _rows.Fixed || col < _cols.Fixed;
            bool selected = IsCellSelected(row, col) && (HighLight != HighLightEnum.WithFocus || ContainsFocus);
            Color back = fixedCell ? SystemColors.Control : BackColor;
            Color fore = fixedCell ? SystemColors.ControlText : ForeColor;
            if (e.Style != null)
            {
                if (!e.Style.BackColor.IsEmpty)
                    back = e.Style.BackColor;
                if (!e.Style.ForeColor.IsEmpty)
                    fore = e.Style.ForeColor;
            }
            if (selected)
            {
                back = SystemColors.Highlight;
                fore = SystemColors.HighlightText;
            }

            if ((flags & DrawCellFlags.Background) != 0)
            {
                using (Brush brush = new SolidBrush(back))
                    g.FillRectangle(brush, bounds);
            }
            if ((flags & DrawCellFlags.Border) != 0)
            {
                Color line = fixedCell ? SystemColors.ControlDark : Color.FromArgb(0xD0, 0xD7, 0xE5);
                using (Pen pen = new Pen(line))
                {
                    g.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                    g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                }
            }
            if ((flags & DrawCellFlags.Content) != 0)
            {
                Rectangle content = Rectangle.FromLTRB(bounds.Left + 2, bounds.Top + 1, bounds.Right - 3, bounds.Bottom - 2);
                if (col == _tree.Column && row >= _rows.Fixed)
                    content = DrawTreePart(g, row, content, fore);
                Image image = e.Image;
                if (image == null && col == _tree.Column && _rows[row].IsNode)
                    image = _rows[row].Node.Image;
                if (image != null)
                {
                    int y = content.Top + (content.Height - image.Height) / 2;
                    bool centred = image == e.Image && string.IsNullOrEmpty(e.Text);
                    int x = centred ? content.Left + (content.Width - image.Width) / 2 : content.Left;
                    g.DrawImage(image, x, y, image.Width, image.Height);
                    if (!centred)
                        content = Rectangle.FromLTRB(content.Left + image.Width + 2, content.Top, content.Right, content.Bottom);
                }
                if (!string.IsNullOrEmpty(e.Text))
                {
                    TextFormatFlags tf = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
                    if (content.Height >= 2 * Font.Height)
                        tf = TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
                    if (AlignOf(row, col) == TextAlignEnum.CenterCenter)
                        tf |= TextFormatFlags.HorizontalCenter;
                    TextRenderer.DrawText(g, e.Text, Font, content, fore, tf);
                }
                if (FocusRect != FocusRectEnum.None && Focused && row == _row && col == _col && !fixedCell
                    && (_selectionMode == SelectionModeEnum.Cell || _selectionMode == SelectionModeEnum.CellRange || _selectionMode == SelectionModeEnum.Default))
                {
                    Rectangle focus = bounds;
                    focus.Width -= 1;
                    focus.Height -= 1;
                    ControlPaint.DrawFocusRectangle(g, focus, fore, back);
                }
            }
        }

        private TextAlignEnum AlignOf(int row, int col)
        {
            return _rows[row].TextAlignSet ?? _cols[col].TextAlignSet ?? TextAlignEnum.LeftCenter;
        }

        /// <summary>Level of a row in the outline: a node's own level, or one deeper than the node above a plain row.</summary>
        private int TreeLevel(int row)
        {
            if (_rows[row].IsNode)
                return _rows[row].Node.Level;
            for (int r = row - 1; r >= _rows.Fixed; r--)
            {
                if (_rows[r].IsNode)
                    return _rows[r].Node.Level + 1;
            }
            return 0;
        }

        private int TreeIndent(int row)
        {
            int indent = TreeLevel(row) * _tree.Indent;
            if ((_tree.Style & (TreeStyleFlags.Symbols | TreeStyleFlags.Lines)) != 0)
                indent += _tree.Indent;
            return indent;
        }

        private Rectangle TreeSymbolBounds(int row, Rectangle content)
        {
            int x = content.Left + TreeLevel(row) * _tree.Indent;
            int size = 9;
            return new Rectangle(x + (_tree.Indent - size) / 2, content.Top + (content.Height - size) / 2, size, size);
        }

        private Rectangle DrawTreePart(Graphics g, int row, Rectangle content, Color fore)
        {
            int level = TreeLevel(row);
            Rectangle symbol = TreeSymbolBounds(row, content);
            int midX = symbol.Left + symbol.Width / 2;
            int midY = symbol.Top + symbol.Height / 2;
            if ((_tree.Style & TreeStyleFlags.Lines) != 0)
            {
                using (Pen pen = new Pen(SystemColors.GrayText) { DashStyle = DashStyle.Dot })
                {
                    if (level > 0)
                    {
                        int parentX = midX - _tree.Indent;
                        g.DrawLine(pen, parentX, content.Top - 1, parentX, midY);
                        g.DrawLine(pen, parentX, midY, symbol.Right, midY);
                    }
                    else
                    {
                        g.DrawLine(pen, midX, midY, symbol.Right + 2, midY);
                    }
                }
            }
            Row r = _rows[row];
            if ((_tree.Style & TreeStyleFlags.Symbols) != 0 && r.IsNode && r.Node.HasChildren)
            {
                g.FillRectangle(SystemBrushes.Window, symbol);
                g.DrawRectangle(SystemPens.ControlDark, symbol);
                g.DrawLine(SystemPens.ControlText, symbol.Left + 2, midY, symbol.Right - 2, midY);
                if (!r.Node.Expanded)
                    g.DrawLine(SystemPens.ControlText, midX, symbol.Top + 2, midX, symbol.Bottom - 2);
            }
            return Rectangle.FromLTRB(content.Left + TreeIndent(row), content.Top, content.Right, content.Bottom);
        }

        internal static string FormatValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;
            IFormattable formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
        }

        #endregion

        #region Mouse and keyboard

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Focused)
                Focus();
            EnsureLayout();
            int col = ColAt(e.X);
            int row = RowAt(e.Y);
            if (e.Button != MouseButtons.Left)
                return;

            // Dragging a column's right edge in the header rows resizes it.
            if (AllowResizing == AllowResizingEnum.Columns && e.Y < _fixedHeight)
            {
                int edge = ColumnEdgeAt(e.X);
                if (edge >= 0)
                {
                    _resizeCol = edge;
                    _resizeStartX = e.X;
                    _resizeStartWidth = _cols[edge].WidthDisplay;
                    Capture = true;
                    return;
                }
            }
            if (row < 0 || col < 0)
                return;

            if (row < _rows.Fixed)
            {
                // A click on a column header sorts on that column, the other way round each time.
                if (AllowSorting != AllowSortingEnum.None && _cols[col].AllowSorting && col >= _cols.Fixed)
                {
                    SortFlags flags = _sortColumn == _cols[col] && _sortFlags == SortFlags.Ascending ? SortFlags.Descending : SortFlags.Ascending;
                    Sort(flags, col);
                }
                return;
            }

            // The +/- symbol of a node opens or closes its branch.
            if (col == _tree.Column && _rows[row].IsNode && _rows[row].Node.HasChildren && (_tree.Style & TreeStyleFlags.Symbols) != 0)
            {
                Rectangle cell = CellBounds(row, col);
                Rectangle symbol = TreeSymbolBounds(row, Rectangle.FromLTRB(cell.Left + 2, cell.Top + 1, cell.Right - 3, cell.Bottom - 2));
                symbol.Inflate(3, 3);
                if (symbol.Contains(e.Location))
                {
                    _rows[row].Node.Expanded = !_rows[row].Node.Expanded;
                    return;
                }
            }

            if (col < _cols.Fixed)
                col = Math.Min(_cols.Fixed, _cols.Count - 1);
            CellRange? merged = GetMergedRange(row, col);
            if (merged.HasValue)
            {
                row = merged.Value.TopRow;
                col = merged.Value.LeftCol;
            }
            CellRange old = Selection;
            if (_selectionMode == SelectionModeEnum.ListBox)
            {
                if ((ModifierKeys & Keys.Control) == Keys.Control)
                {
                    _rows[row].SelectedFlag = !_rows[row].SelectedFlag;
                }
                else if ((ModifierKeys & Keys.Shift) == Keys.Shift && _row >= _rows.Fixed)
                {
                    for (int r = Math.Min(_row, row); r <= Math.Max(_row, row); r++)
                        _rows[r].SelectedFlag = true;
                }
                else
                {
                    foreach (Row r in _rows.List)
                        r.SelectedFlag = false;
                    _rows[row].SelectedFlag = true;
                }
                MoveCursor(row, col, true);
                Invalidate();
                RaiseSelChange(old);
            }
            else if ((ModifierKeys & Keys.Shift) == Keys.Shift && _row >= 0
                && (_selectionMode == SelectionModeEnum.CellRange || _selectionMode == SelectionModeEnum.Default))
            {
                _rowSel = row;
                _colSel = col;
                Invalidate();
                RaiseSelChange(old);
            }
            else if (MoveCursor(row, col, true))
            {
                RaiseSelChange(old);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_resizeCol >= 0)
            {
                _cols[_resizeCol].Width = Math.Max(4, _resizeStartWidth + e.X - _resizeStartX);
                return;
            }
            EnsureLayout();
            bool onEdge = AllowResizing == AllowResizingEnum.Columns && e.Y < _fixedHeight && ColumnEdgeAt(e.X) >= 0;
            Cursor = onEdge ? Cursors.VSplit : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_resizeCol >= 0)
            {
                _resizeCol = -1;
                Capture = false;
            }
            base.OnMouseUp(e);
        }

        private int ColumnEdgeAt(int x)
        {
            for (int c = 0; c < _cols.Count; c++)
            {
                Rectangle cb = ColumnBounds(c);
                if (cb.Width > 0 && Math.Abs(x - cb.Right) <= 3 && _cols[c].AllowResizing)
                    return c;
            }
            return -1;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Point p = PointToClient(MousePosition);
            if (RowAt(p.Y) >= _rows.Fixed && ColAt(p.X) >= _cols.Fixed)
                StartEditing();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
                case Keys.Enter:
                    return KeyActionEnter != KeyActionEnum.None;
                case Keys.Tab:
                    return KeyActionTab != KeyActionEnum.None;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            EnsureLayout();
            int row = _row < _rows.Fixed ? FirstDataRow() : _row;
            int col = _col < _cols.Fixed ? Math.Min(_cols.Fixed, _cols.Count - 1) : _col;
            int page = Math.Max(1, CountRowsFitting(DataArea.Height - _fixedHeight) - 1);
            switch (e.KeyCode)
            {
                case Keys.Up: row = StepRow(row, -1); break;
                case Keys.Down: row = StepRow(row, 1); break;
                case Keys.PageUp: row = StepRow(row, -page); break;
                case Keys.PageDown: row = StepRow(row, page); break;
                case Keys.Home: col = Math.Min(_cols.Fixed, _cols.Count - 1); break;
                case Keys.End: col = _cols.Count - 1; break;
                case Keys.Left: col = StepCol(col, -1); break;
                case Keys.Right: col = StepCol(col, 1); break;
                case Keys.F2:
                    StartEditing();
                    e.Handled = true;
                    return;
                case Keys.Enter:
                    if (KeyActionEnter == KeyActionEnum.MoveDown) row = StepRow(row, 1);
                    else if (KeyActionEnter == KeyActionEnum.MoveAcross) col = StepCol(col, 1);
                    break;
                case Keys.Tab:
                    if (KeyActionTab != KeyActionEnum.None) col = StepCol(col, e.Shift ? -1 : 1);
                    break;
                default:
                    return;
            }
            e.Handled = true;
            if (row < 0 || col < 0)
                return;
            CellRange old = Selection;
            if (_selectionMode == SelectionModeEnum.ListBox)
            {
                foreach (Row r in _rows.List)
                    r.SelectedFlag = false;
                _rows[row].SelectedFlag = true;
            }
            if (MoveCursor(row, col, true))
                RaiseSelChange(old);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Typing into a cell starts editing it with the character typed.
            if (!e.Handled && !char.IsControl(e.KeyChar) && _editor == null && StartEditing(_row, _col))
            {
                TextBoxBase box = _editor as TextBoxBase;
                ComboBox combo = _editor as ComboBox;
                if (box != null)
                {
                    box.Text = e.KeyChar.ToString();
                    box.SelectionStart = box.Text.Length;
                }
                else if (combo != null && combo.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    combo.Text = e.KeyChar.ToString();
                    combo.SelectionStart = combo.Text.Length;
                }
                e.Handled = true;
            }
        }

        private int FirstDataRow()
        {
            return _displayRows.Count > 0 ? _displayRows[0] : -1;
        }

        private int StepRow(int row, int step)
        {
            if (_displayRows.Count == 0)
                return -1;
            int pos = row >= 0 && row < _displayPos.Length && _displayPos[row] >= 0 ? _displayPos[row] : 0;
            pos = Math.Max(0, Math.Min(_displayRows.Count - 1, pos + step));
            return _displayRows[pos];
        }

        private int StepCol(int col, int step)
        {
            int c = col;
            while (true)
            {
                int next = c + Math.Sign(step);
                if (next < _cols.Fixed || next >= _cols.Count)
                    return col;
                c = next;
                if (_cols[c].Visible)
                    return c;
            }
        }

        #endregion
    }
}

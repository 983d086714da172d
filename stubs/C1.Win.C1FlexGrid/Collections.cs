// Stand-in for ComponentOne C1.Win.C1FlexGrid: rows, columns, tree nodes, cell styles and merged ranges of
// the grid, written from their callers (see Types.cs). Rows hold their cells, so removing or sorting rows
// keeps each row's data, styles and images together.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>A row: its cells, height, selection and (when IsNode) its tree node.</summary>
    public class Row
    {
        private readonly C1FlexGrid _grid;
        private readonly List<object> _cells = new List<object>();
        private Dictionary<int, CellStyle> _cellStyles;
        private Dictionary<int, Image> _cellImages;
        private Node _node;
        private int _height = -1;
        private bool _visible = true;
        private bool _selected;
        private TextAlignEnum? _textAlign;

        internal Row(C1FlexGrid grid)
        {
            _grid = grid;
        }

        public int Index
        {
            get { return _grid.Rows.IndexOf(this); }
        }

        /// <summary>The cell of this row in the given column.</summary>
        public object this[int col]
        {
            get { return col >= 0 && col < _cells.Count ? _cells[col] : null; }
            set { _grid.SetData(Index, col, value); }
        }

        internal object GetCell(int col)
        {
            return col >= 0 && col < _cells.Count ? _cells[col] : null;
        }

        internal void PutCell(int col, object value)
        {
            while (_cells.Count <= col)
                _cells.Add(null);
            _cells[col] = value;
        }

        /// <summary>Any object the program keeps with the row.</summary>
        public object UserData { get; set; }

        /// <summary>Height in pixels; -1 uses the grid's default row height.</summary>
        public int Height
        {
            get { return _height; }
            set
            {
                _height = value;
                _grid.LayoutChanged();
            }
        }

        /// <summary>The height the row is shown with.</summary>
        public int HeightDisplay
        {
            get { return _height >= 0 ? _height : _grid.Rows.DefaultSize; }
            set { Height = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                _grid.LayoutChanged();
            }
        }

        /// <summary>True when the row is part of the selection.</summary>
        public bool Selected
        {
            get { return _grid.IsRowSelected(this); }
            set { _grid.SetRowSelected(this, value); }
        }

        internal bool SelectedFlag
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public TextAlignEnum TextAlign
        {
            get { return _textAlign ?? TextAlignEnum.LeftCenter; }
            set
            {
                _textAlign = value;
                _grid.Invalidate();
            }
        }

        internal TextAlignEnum? TextAlignSet
        {
            get { return _textAlign; }
        }

        /// <summary>True when the row is a node of the outline tree.</summary>
        public bool IsNode
        {
            get { return _node != null; }
            set
            {
                if (value && _node == null)
                    _node = new Node(this, _grid);
                else if (!value)
                    _node = null;
                _grid.LayoutChanged();
            }
        }

        /// <summary>The row's tree node (null unless IsNode).</summary>
        public Node Node
        {
            get { return _node; }
        }

        internal CellStyle GetCellStyle(int col)
        {
            CellStyle style;
            return _cellStyles != null && _cellStyles.TryGetValue(col, out style) ? style : null;
        }

        internal void SetCellStyle(int col, CellStyle style)
        {
            if (_cellStyles == null)
                _cellStyles = new Dictionary<int, CellStyle>();
            if (style == null)
                _cellStyles.Remove(col);
            else
                _cellStyles[col] = style;
        }

        internal Image GetCellImage(int col)
        {
            Image image;
            return _cellImages != null && _cellImages.TryGetValue(col, out image) ? image : null;
        }

        internal void SetCellImage(int col, Image image)
        {
            if (_cellImages == null)
                _cellImages = new Dictionary<int, Image>();
            if (image == null)
                _cellImages.Remove(col);
            else
                _cellImages[col] = image;
        }
    }

    /// <summary>The rows of the grid; the first Fixed rows are the header rows.</summary>
    public class RowCollection : IEnumerable
    {
        private readonly C1FlexGrid _grid;
        private readonly List<Row> _rows = new List<Row>();
        private int _fixed = 1;
        private int _defaultSize = 20;

        internal RowCollection(C1FlexGrid grid)
        {
            _grid = grid;
        }

        public Row this[int index]
        {
            get { return _rows[index]; }
        }

        public int Count
        {
            get { return _rows.Count; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                while (_rows.Count < value)
                    _rows.Add(new Row(_grid));
                if (_rows.Count > value)
                    _rows.RemoveRange(value, _rows.Count - value);
                _grid.RowsChanged();
            }
        }

        /// <summary>Number of header rows at the top (not scrolled, not selectable).</summary>
        public int Fixed
        {
            get { return _fixed; }
            set
            {
                _fixed = value;
                if (Count < value)
                    Count = value;
                _grid.RowsChanged();
            }
        }

        /// <summary>Height of rows whose Height is not set.</summary>
        public int DefaultSize
        {
            get { return _defaultSize; }
            set
            {
                _defaultSize = value;
                _grid.LayoutChanged();
            }
        }

        /// <summary>Adds an empty row at the end.</summary>
        public Row Add()
        {
            Row row = new Row(_grid);
            _rows.Add(row);
            _grid.RowsChanged();
            return row;
        }

        /// <summary>Adds the given number of empty rows at the end; returns the last one.</summary>
        public Row Add(int count)
        {
            Row row = null;
            for (int i = 0; i < count; i++)
            {
                row = new Row(_grid);
                _rows.Add(row);
            }
            _grid.RowsChanged();
            return row;
        }

        public void Remove(Row row)
        {
            if (_rows.Remove(row))
                _grid.RowsChanged();
        }

        public IEnumerator GetEnumerator()
        {
            return _rows.ToArray().GetEnumerator();
        }

        internal int IndexOf(Row row)
        {
            return _rows.IndexOf(row);
        }

        internal List<Row> List
        {
            get { return _rows; }
        }
    }

    /// <summary>A column: caption, width, and how its cells are edited and shown.</summary>
    public class Column
    {
        private readonly C1FlexGrid _grid;
        private int _width = -1;
        private bool _visible = true;
        private TextAlignEnum? _textAlign;
        private CellStyle _style;

        internal Column(C1FlexGrid grid)
        {
            _grid = grid;
            AllowEditing = true;
            AllowSorting = true;
            AllowDragging = true;
            AllowResizing = true;
            ImageAndText = true;
        }

        public int Index
        {
            get { return _grid.Cols.IndexOf(this); }
        }

        /// <summary>The text of the column's cell in the first header row.</summary>
        public string Caption
        {
            get
            {
                object value = _grid.Rows.Fixed > 0 && _grid.Rows.Count > 0 ? _grid.Rows[0].GetCell(Index) : null;
                return value == null ? string.Empty : value.ToString();
            }
            set
            {
                if (_grid.Rows.Fixed > 0 && _grid.Rows.Count > 0)
                {
                    _grid.Rows[0].PutCell(Index, value);
                    _grid.Invalidate();
                }
            }
        }

        /// <summary>Width in pixels; -1 uses the grid's default column width.</summary>
        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                _grid.LayoutChanged();
            }
        }

        /// <summary>The width the column is shown with.</summary>
        public int WidthDisplay
        {
            get { return _width >= 0 ? _width : _grid.Cols.DefaultSize; }
            set { Width = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                _grid.LayoutChanged();
            }
        }

        public bool AllowEditing { get; set; }

        /// <summary>Cells of this column take part in merging (AllowMerging Free merges equal neighbours).</summary>
        public bool AllowMerging { get; set; }

        public bool AllowSorting { get; set; }

        public bool AllowDragging { get; set; }

        public bool AllowResizing { get; set; }

        /// <summary>Choices offered when a cell is edited, separated by '|'; a leading '|' also allows typing.</summary>
        public string ComboList { get; set; }

        /// <summary>Type edited values are converted to.</summary>
        public Type DataType { get; set; }

        /// <summary>A control of the program's own that edits the cells of this column.</summary>
        public Control Editor { get; set; }

        /// <summary>When false, a cell with an image shows the image only.</summary>
        public bool ImageAndText { get; set; }

        public TextAlignEnum TextAlign
        {
            get { return _textAlign ?? TextAlignEnum.LeftCenter; }
            set
            {
                _textAlign = value;
                _grid.Invalidate();
            }
        }

        internal TextAlignEnum? TextAlignSet
        {
            get { return _textAlign; }
        }

        public CellStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                _grid.Invalidate();
            }
        }
    }

    /// <summary>The columns of the grid; the first Fixed columns are row headers.</summary>
    public class ColumnCollection : IEnumerable
    {
        private readonly C1FlexGrid _grid;
        private readonly List<Column> _cols = new List<Column>();
        private int _fixed = 1;
        private int _defaultSize = 75;

        internal ColumnCollection(C1FlexGrid grid)
        {
            _grid = grid;
        }

        public Column this[int index]
        {
            get { return _cols[index]; }
        }

        public int Count
        {
            get { return _cols.Count; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                while (_cols.Count < value)
                    _cols.Add(new Column(_grid));
                if (_cols.Count > value)
                    _cols.RemoveRange(value, _cols.Count - value);
                _grid.LayoutChanged();
            }
        }

        /// <summary>Number of row-header columns at the left (not scrolled, not selectable).</summary>
        public int Fixed
        {
            get { return _fixed; }
            set
            {
                _fixed = value;
                if (Count < value)
                    Count = value;
                _grid.LayoutChanged();
            }
        }

        /// <summary>Width of columns whose Width is not set.</summary>
        public int DefaultSize
        {
            get { return _defaultSize; }
            set
            {
                _defaultSize = value;
                _grid.LayoutChanged();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _cols.ToArray().GetEnumerator();
        }

        internal int IndexOf(Column col)
        {
            return _cols.IndexOf(col);
        }
    }

    /// <summary>The tree node of a row: its level in the outline and its image. A node owns the rows below it of a deeper level.</summary>
    public class Node
    {
        private readonly Row _row;
        private readonly C1FlexGrid _grid;
        private int _level;
        private Image _image;
        private bool _collapsed;

        internal Node(Row row, C1FlexGrid grid)
        {
            _row = row;
            _grid = grid;
        }

        public Row Row
        {
            get { return _row; }
        }

        public int Level
        {
            get { return _level; }
            set
            {
                _level = value;
                _grid.LayoutChanged();
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                _grid.Invalidate();
            }
        }

        /// <summary>False hides the rows of the node's branch.</summary>
        public bool Expanded
        {
            get { return !_collapsed; }
            set
            {
                _collapsed = !value;
                _grid.LayoutChanged();
            }
        }

        /// <summary>True when the next row belongs to this node's branch.</summary>
        internal bool HasChildren
        {
            get
            {
                int index = _row.Index;
                if (index < 0 || index + 1 >= _grid.Rows.Count)
                    return false;
                Row next = _grid.Rows[index + 1];
                return !next.IsNode || next.Node.Level > _level;
            }
        }
    }

    /// <summary>The outline tree of the grid: the column that shows it and how it is drawn.</summary>
    public class GridTree
    {
        private readonly C1FlexGrid _grid;
        private int _column = -1;
        private TreeStyleFlags _style = TreeStyleFlags.Complete;

        internal GridTree(C1FlexGrid grid)
        {
            _grid = grid;
            Indent = 16;
        }

        /// <summary>The column showing the tree; -1 for none.</summary>
        public int Column
        {
            get { return _column; }
            set
            {
                _column = value;
                _grid.Invalidate();
            }
        }

        public TreeStyleFlags Style
        {
            get { return _style; }
            set
            {
                _style = value;
                _grid.Invalidate();
            }
        }

        /// <summary>Pixels of indentation per level.</summary>
        public int Indent { get; set; }
    }

    /// <summary>Colours of cells that a style is given to.</summary>
    public class CellStyle
    {
        private readonly C1FlexGrid _grid;
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;

        internal CellStyle(C1FlexGrid grid, string name)
        {
            _grid = grid;
            Name = name;
        }

        public string Name { get; private set; }

        public Color BackColor
        {
            get { return _backColor; }
            set
            {
                _backColor = value;
                _grid.Invalidate();
            }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set
            {
                _foreColor = value;
                _grid.Invalidate();
            }
        }
    }

    /// <summary>The named styles of the grid.</summary>
    public class CellStyleCollection
    {
        private readonly C1FlexGrid _grid;
        private readonly Dictionary<string, CellStyle> _styles = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);

        internal CellStyleCollection(C1FlexGrid grid)
        {
            _grid = grid;
        }

        /// <summary>Adds a style (or returns the one of that name).</summary>
        public CellStyle Add(string name)
        {
            CellStyle style;
            if (!_styles.TryGetValue(name, out style))
            {
                style = new CellStyle(_grid, name);
                _styles.Add(name, style);
            }
            return style;
        }

        /// <summary>The style of that name, or null.</summary>
        public CellStyle this[string name]
        {
            get
            {
                CellStyle style;
                return _styles.TryGetValue(name, out style) ? style : null;
            }
        }
    }

    /// <summary>Blocks of cells shown as one cell (AllowMerging Custom or Free).</summary>
    public class CellRangeCollection
    {
        private readonly C1FlexGrid _grid;
        private readonly List<CellRange> _ranges = new List<CellRange>();

        internal CellRangeCollection(C1FlexGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _ranges.Count; }
        }

        public CellRange this[int index]
        {
            get { return _ranges[index]; }
        }

        public int Add(CellRange range)
        {
            _ranges.Add(range);
            _grid.Invalidate();
            return _ranges.Count - 1;
        }

        /// <summary>Adds a range; with removeOverlapping the ranges it overlaps are taken out first.</summary>
        public int Add(CellRange range, bool removeOverlapping)
        {
            if (removeOverlapping)
            {
                _ranges.RemoveAll(r => r.TopRow <= range.BottomRow && r.BottomRow >= range.TopRow
                    && r.LeftCol <= range.RightCol && r.RightCol >= range.LeftCol);
            }
            return Add(range);
        }

        public void Remove(CellRange range)
        {
            _ranges.Remove(range);
            _grid.Invalidate();
        }

        public void RemoveAt(int index)
        {
            _ranges.RemoveAt(index);
            _grid.Invalidate();
        }

        internal CellRange? Find(int row, int col)
        {
            foreach (CellRange r in _ranges)
            {
                if (r.Contains(row, col))
                    return r;
            }
            return null;
        }
    }
}

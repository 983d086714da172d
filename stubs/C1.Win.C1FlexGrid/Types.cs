// Stand-in for ComponentOne C1.Win.C1FlexGrid: enums, cell ranges, hit-test results, event arguments and
// handlers of the grid, written from their callers (002 DBServerForm, 007 AutoDataServerSettingsForm,
// 008 InkUsageForm, job monitor forms, SyncMessageForm, PrinterCustomKeyboardForm, PrinterConfigurationEditorForm).
using System;
using System.ComponentModel;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public enum VisualStyle { Custom, System, Office2007Blue, Office2007Silver }

    public enum AllowDraggingEnum { None, Columns }

    public enum AllowSortingEnum { None, SingleColumn }

    public enum AllowMergingEnum { None, Free, Custom }

    public enum AllowResizingEnum { None, Columns }

    /// <summary>Cell = one cell, CellRange = a block, Row = one whole row, ListBox = any set of rows (Ctrl/Shift click).</summary>
    public enum SelectionModeEnum { Default, Cell, CellRange, Row, ListBox }

    public enum ShowThemedHeadersEnum { None, Rows, Flat, Both }

    public enum DrawModeEnum { Normal, OwnerDraw }

    public enum KeyActionEnum { None, MoveDown, MoveAcross }

    public enum HighLightEnum { Always, WithFocus }

    public enum FocusRectEnum { None, Light }

    public enum ClipboardCopyModeEnum { None, DataAndAllHeaders }

    public enum AutoSizeFlags { None }

    public enum SortFlags { Ascending, Descending }

    public enum FileFormatEnum { TextComma }

    public enum TextAlignEnum { LeftCenter, CenterCenter }

    [Flags]
    public enum DrawCellFlags { Background = 1, Border = 2, Content = 4, All = 7 }

    /// <summary>How the tree column draws nodes: connecting lines, +/- symbols, leaf nodes.</summary>
    [Flags]
    public enum TreeStyleFlags { None = 0, Lines = 1, Symbols = 2, Leaf = 4, Complete = 7 }

    /// <summary>Options of SaveGrid and SaveExcel.</summary>
    [Flags]
    public enum FileFlags
    {
        None = 0,
        IncludeFixedCells = 1,
        VisibleOnly = 2,
        SaveMergedRanges = 4,
        LoadMergedRanges = 8,
        NoFreezing = 16,
        Outline = 32
    }

    /// <summary>A block of cells from (r1, c1) to (r2, c2), corners in any order.</summary>
    public struct CellRange : IEquatable<CellRange>
    {
        public int r1;
        public int c1;
        public int r2;
        public int c2;

        public CellRange(int row1, int col1, int row2, int col2)
        {
            r1 = row1;
            c1 = col1;
            r2 = row2;
            c2 = col2;
        }

        public int TopRow
        {
            get { return Math.Min(r1, r2); }
        }

        public int BottomRow
        {
            get { return Math.Max(r1, r2); }
        }

        public int LeftCol
        {
            get { return Math.Min(c1, c2); }
        }

        public int RightCol
        {
            get { return Math.Max(c1, c2); }
        }

        public bool IsValid
        {
            get { return TopRow >= 0 && LeftCol >= 0; }
        }

        public bool ContainsCol(int col)
        {
            return col >= LeftCol && col <= RightCol;
        }

        public bool ContainsRow(int row)
        {
            return row >= TopRow && row <= BottomRow;
        }

        public bool Contains(int row, int col)
        {
            return ContainsRow(row) && ContainsCol(col);
        }

        public bool Equals(CellRange other)
        {
            return TopRow == other.TopRow && BottomRow == other.BottomRow && LeftCol == other.LeftCol && RightCol == other.RightCol;
        }

        public override bool Equals(object obj)
        {
            return obj is CellRange && Equals((CellRange)obj);
        }

        public override int GetHashCode()
        {
            return (TopRow * 397) ^ (LeftCol * 17) ^ (BottomRow << 8) ^ RightCol;
        }

        public override string ToString()
        {
            return string.Format("({0},{1})-({2},{3})", TopRow, LeftCol, BottomRow, RightCol);
        }
    }

    /// <summary>Where a point of the grid falls: the row and column under it (-1 outside the cells).</summary>
    public class HitTestInfo
    {
        internal HitTestInfo(int row, int column, Point point)
        {
            Row = row;
            Column = column;
            Point = point;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public Point Point { get; private set; }
    }

    public class RowColEventArgs : CancelEventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }

        public int Col { get; private set; }
    }

    public class RangeEventArgs : CancelEventArgs
    {
        public RangeEventArgs(CellRange oldRange, CellRange newRange)
        {
            OldRange = oldRange;
            NewRange = newRange;
        }

        public CellRange OldRange { get; private set; }

        public CellRange NewRange { get; private set; }
    }

    /// <summary>
    /// One cell about to be drawn (DrawMode OwnerDraw). The handler may draw parts itself with Graphics and
    /// DrawCell, change Text, Image or Style, and set Handled when the cell is done.
    /// </summary>
    public class OwnerDrawCellEventArgs : EventArgs
    {
        private readonly C1FlexGrid _grid;

        internal OwnerDrawCellEventArgs(C1FlexGrid grid, Graphics graphics, int row, int col, Rectangle bounds,
            CellStyle style, string text, Image image)
        {
            _grid = grid;
            Graphics = graphics;
            Row = row;
            Col = col;
            Bounds = bounds;
            Style = style;
            Text = text;
            Image = image;
        }

        public Graphics Graphics { get; private set; }

        public int Row { get; private set; }

        public int Col { get; private set; }

        public Rectangle Bounds { get; private set; }

        public CellStyle Style { get; set; }

        public string Text { get; set; }

        public Image Image { get; set; }

        public bool Handled { get; set; }

        public void DrawCell(DrawCellFlags flags)
        {
            _grid.DrawCellParts(this, flags);
        }

        public void DrawCell()
        {
            DrawCell(DrawCellFlags.All);
        }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public delegate void RangeEventHandler(object sender, RangeEventArgs e);

    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    /// <summary>The grid's own border.</summary>
    public enum BorderStyleEnum { None, FixedSingle, Light3D }
}

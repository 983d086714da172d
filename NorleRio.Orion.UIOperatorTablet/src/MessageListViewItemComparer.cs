/*
 * Sorts ListView items by one column. The constructor fixes the column index and direction.
 * Compare then compares the text of column 0, or the Tag values of columns 1 and 2, and negates
 * the result for descending order.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace NorleRio.Orion.UIOperatorTablet
{
    // Implements the manual sorting of items by columns.
    internal class MessageListViewItemComparer : IComparer
    {
        private int col;

        private bool _increasing;

        public MessageListViewItemComparer()
        {
            col = 0;
            _increasing = true;
        }
        public MessageListViewItemComparer(int column, bool increasing)
        {
            col = column;
            _increasing = increasing;
        }

        public int Compare(object x, object y)
        {
            // A null item compares as equal to anything, so it keeps its place relative to the
            // other.
            if (x == null || y == null)
                return 0;

            int comparisonResult = 0;

            if (col == 0) // Name
            {
                comparisonResult = string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text, true);
            }
            else if (col == 1) // FileDate
            {
                // The sub-item Tags of columns 1 and 2 must hold a boxed DateTime or Int64, or the
                // cast throws. Any other column index leaves the result at 0.
                comparisonResult = ((DateTime)((ListViewItem)x).SubItems[col].Tag).CompareTo((DateTime)((ListViewItem)y).SubItems[col].Tag);
            }
            else if (col == 2) // MessageLength
            {
                comparisonResult = ((Int64)((ListViewItem)x).SubItems[col].Tag).CompareTo((Int64)((ListViewItem)y).SubItems[col].Tag); 
            }

            if (!_increasing)
                comparisonResult = -comparisonResult;

            return comparisonResult;
        }
    }
}

/*
 * Orders ListView rows in a message list by one column, for use as a ListView sorter. Column 0
 * compares sub-item text ignoring case, column 1 compares DateTime values kept in the sub-item
 * Tag, column 2 compares Int64 Tag values, and any other column leaves rows equal; the direction
 * flag then negates the result.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace NorleRio.Orion.UI
{
    class MessageListViewItemComparer : IComparer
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
            ListViewItem item1 = x as ListViewItem;
            ListViewItem item2 = y as ListViewItem;

            // Arguments that are null or not ListViewItems compare as equal rather than throwing.
            if (item1 == null || item2 == null) return 0;

            int xIndex = item1.ListView.Items.IndexOf(item1);
            int yIndex = item2.ListView.Items.IndexOf(item2);

            int returnVal = 0;            
            // For columns 1 and 2 the sub-item Tag must hold a boxed DateTime or Int64
            // respectively, otherwise the cast throws.
            if (col == 0) returnVal = String.Compare(item1.SubItems[col].Text, item2.SubItems[col].Text, true);
            else if (col == 1) returnVal = ((DateTime)item1.SubItems[col].Tag).CompareTo((DateTime)item2.SubItems[col].Tag);
            else if (col == 2) returnVal = ((Int64)item1.SubItems[col].Tag).CompareTo((Int64)item2.SubItems[col].Tag);

            // Negation turns ascending into descending, e.g. a result of 1 becomes -1.
            if (!_increasing) returnVal = -returnVal;            

            return returnVal;
        }
    }
}

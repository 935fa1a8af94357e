/*
 * Orders two ListView items by the text of one column, for use as a ListView item sorter. The
 * caller sets SortColumn and Order before a sort; a column whose header Tag reads "Numeric" is
 * compared as integers, and any other column as strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Click2Pop8x8
{
    class ListViewColumnSorter : System.Collections.IComparer
    {
        /// <summary>
        /// Defaults to the second column (index 1); it must be a valid index for both the column
        /// list and every item's sub-items, or the indexers throw.
        /// </summary>
        public int SortColumn = 1;
        public SortOrder Order = SortOrder.Ascending;

        public int Compare(Object x, Object y)
        {
            ListViewItem listviewX = (ListViewItem)x;
            ListViewItem listviewY = (ListViewItem)y;

            // Determine if sorting is numeric or string.
            object tag = listviewX.ListView.Columns[SortColumn].Tag;
            // The column Tag is read through the first item's own ListView, so both items must
            // belong to a ListView.
            if ((tag != null) && (tag.ToString() == "Numeric"))
            {
                int intNumericX, intNumericY;
                // int.Parse throws on empty or non-integer text, so every cell in a "Numeric"
                // column must hold a whole number.
                intNumericX = int.Parse(listviewX.SubItems[SortColumn].Text);
                intNumericY = int.Parse(listviewY.SubItems[SortColumn].Text);
                // Any Order other than Ascending, including None, sorts descending by swapping the
                // operands.
                if (Order != SortOrder.Ascending)
                {
                    return intNumericY.CompareTo(intNumericX);
                }
                else
                {
                    return intNumericX.CompareTo(intNumericY);
                }
            }
            else
            {
                // Compare the two items as text.
                string stringX, stringY;
                stringX = listviewX.SubItems[SortColumn].Text;
                stringY = listviewY.SubItems[SortColumn].Text;

                if (Order != SortOrder.Ascending)
                {
                    return stringY.CompareTo(stringX);
                }
                else
                {
                    return stringX.CompareTo(stringY);
                }
            }
        }

    }
}

// Stand-in for the maker's list view sorting values (PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions): plain, XML-serializable data with no WPF types.
using System;
using System.Collections;
using System.ComponentModel;

namespace PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions
{
    /// <summary>
    /// The saved width of one column, keyed by the column's id.
    /// </summary>
    [Serializable]
    public class ColumnWidth
    {
        public string Id { get; set; }

        public double Width { get; set; }
    }

    /// <summary>
    /// The sorted column of a list and its sort direction.
    /// </summary>
    [Serializable]
    public class ColumnSortDirectionAndIndex
    {
        public ColumnSortDirectionAndIndex()
        {
        }

        public ColumnSortDirectionAndIndex(int columnIndex, ListSortDirection direction)
        {
            ColumnIndex = columnIndex;
            Direction = direction;
        }

        public int ColumnIndex { get; set; }

        public ListSortDirection Direction { get; set; }
    }

    /// <summary>
    /// A comparer that a sortable list view sorts a column with, in the direction it is given.
    /// </summary>
    public interface ISortComparer : IComparer
    {
        ListSortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// Raised by a sortable list view before it sorts, after the clicked column and direction are set.
    /// </summary>
    public class PreSortEventArgs : EventArgs
    {
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions;

namespace PELMEDEX.Supervisor.SystemStats.Module.DrillDowns
{
    /// <summary>
    /// Stores property names and values, for example gotten from drilldown structures.
    /// </summary>
    public class UserData
    {
        #region Private fields
        /// <summary>
        /// Keys are the drill-down type names, compared case-sensitively.
        /// </summary>
        private Dictionary<string, string> _Data = new Dictionary<string, string>();
        #endregion

        public string this[string property]
        {
            get
            {
                string value;
                // A missing property reads as null instead of throwing, so rows with fewer types
                // still display and sort.
                _Data.TryGetValue(property, out value);
                return value;
            }
            set
            {
                _Data[property] = value;
            }
        }
    }

    /// <summary>
    /// A sort column name and direction; a null Property means this level does not sort.
    /// </summary>
    public class PropertySort
    {
        public ListSortDirection Direction { get; set; }
        public string Property { get; set; }

        public PropertySort()
        {
            Direction = ListSortDirection.Ascending;
        }
    }

    /// <summary>
    /// Sort data of UserData instances and sorts by two properties.
    /// </summary>
    public class UserDataTwoPropertiesComparer : ISortComparer, IComparer<UserData>, IComparer
    {
        /// <summary>
        /// The first of the two properties to be sorted by.
        /// </summary>
        public PropertySort FirstPropertySort { get; private set; }

        /// <summary>
        /// The second of the two properties to be sorted by. I.e., only use second property when the values of the first property are the same in the data.
        /// </summary>
        public PropertySort SecondPropertySort { get; private set; }

        /// <summary>
        /// The <see cref="System.ComponentModel.ListSortDirection">direction</see>, Ascending or Descending, to sort the data.
        /// </summary>
        public ListSortDirection SortDirection
        {
            // ISortComparer's direction maps to the first property only; the second keeps its own.
            get { return FirstPropertySort.Direction; }
            set { FirstPropertySort.Direction = value; }
        }

        public UserDataTwoPropertiesComparer() 
        {
            FirstPropertySort = new PropertySort();
            SecondPropertySort = new PropertySort();
        }

        public int Compare(object x, object y)
        {
            // Non-UserData items become null and sort before all UserData items.
            var ux = x as UserData;
            var uy = y as UserData;
            return Compare(ux, uy);
        }

        public int Compare(UserData x, UserData y)
        {
            // Should the result be inverted?
            int result = FirstPropertySort.Direction == ListSortDirection.Ascending ? PrimaryCompare(x, y) : -PrimaryCompare(x, y);

            // The primary property gave the same result, if it is set sort by the second property. 
            if (result == 0 && SecondPropertySort.Property != null)
            {
                result = SecondPropertySort.Direction == ListSortDirection.Ascending ? SecondaryCompare(x, y) : -SecondaryCompare(x, y);
            }
            return result;
        }

        /// <summary>
        /// Compare two possibly null UserData instances.
        /// </summary>
        /// <param name="x">The first UserData instance</param>
        /// <param name="y">The second UserData instance</param>
        /// <returns>0 if they are equal, 1 if x is greater than y or -1 if x is smaller than y</returns>
        private int PrimaryCompare(UserData x, UserData y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            // With no first property every pair ties, so the order is left to the second key.
            if (FirstPropertySort.Property == null)
            {
                return 0;
            }
            string masterX = x[FirstPropertySort.Property];
            string masterY = y[FirstPropertySort.Property];
            // Comparison is culture-aware and ignores case; null values sort before any string.
            // Numbers compare as text, so "10" comes before "9".
            return string.Compare(masterX, masterY, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Compare the value of the second property of two UserData instances.
        /// </summary>
        /// <param name="x">The first UserData instance</param>
        /// <param name="y">The second UserData instance</param>
        /// <returns>0 if they are equal, 1 if x is greater than y or -1 if x is smaller than y</returns>
        private int SecondaryCompare(UserData x, UserData y)
        {
            // Compare reaches this only after a tie, which two null rows also give.
            if (SecondPropertySort.Property == null || x == null || y == null)
            {
                return 0;
            }

            string masterX = x[SecondPropertySort.Property];
            string masterY = y[SecondPropertySort.Property];
            return string.Compare(masterX, masterY, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}

/*
 * Sorts UserData rows with the comparer keyed on Name then Station, and checks the order in both
 * directions, including rows whose names differ only in case and a row with no Name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PELMEDEX.Supervisor.SystemStats.Module.DrillDowns;
using Xunit;

namespace PELMEDEX.Supervisor.SystemStats.Module.Tests
{
    /// <summary>
    /// The drill-down list's row order, as its factory sets the comparer up.
    /// </summary>
    public class UserDataTwoPropertiesComparerTests
    {
        private static UserData Row(string name, string station)
        {
            var row = new UserData();
            if (name != null)
            {
                // With no name the column is left unset, and the result string shows such a row as
                // '-'.
                row["Name"] = name;
            }
            row["Station"] = station;
            return row;
        }

        private static string Sorted(ListSortDirection first, ListSortDirection second, params UserData[] rows)
        {
            var comparer = new UserDataTwoPropertiesComparer();
            comparer.FirstPropertySort.Property = "Name";
            comparer.SecondPropertySort.Property = "Station";
            // The first column's direction comes from SortDirection, and the second's from the
            // second property sort.
            comparer.SortDirection = first;
            comparer.SecondPropertySort.Direction = second;
            var list = rows.ToList();
            list.Sort(comparer);
            return string.Join(",", list.Select(r => (r["Name"] ?? "-") + "/" + r["Station"]));
        }

        [Fact]
        public void RowsSortByTheFirstColumnAndATieByTheSecondInEachDirection()
        {
            var rows = new[] { Row("bob", "2"), Row("Anna", "9"), Row("anna", "1"), Row("Carl", "5") };

            // anna and Anna tie on Name, so case is not ordered on, and Station 1 before 9 breaks
            // the tie; bob before Carl likewise ignores case.
            Assert.Equal("anna/1,Anna/9,bob/2,Carl/5", Sorted(ListSortDirection.Ascending, ListSortDirection.Ascending, rows));
            // Descending on Name reverses the names, but the tie is still ordered by Station
            // ascending.
            Assert.Equal("Carl/5,bob/2,anna/1,Anna/9", Sorted(ListSortDirection.Descending, ListSortDirection.Ascending, rows));
            Assert.Equal("Anna/9,anna/1,bob/2,Carl/5", Sorted(ListSortDirection.Ascending, ListSortDirection.Descending, rows));
        }

        [Fact]
        public void ARowWithoutTheColumnSortsBeforeTheOthers()
        {
            Assert.Equal("-/3,Anna/1", Sorted(ListSortDirection.Ascending, ListSortDirection.Ascending, Row("Anna", "1"), Row(null, "3")));
        }
    }
}

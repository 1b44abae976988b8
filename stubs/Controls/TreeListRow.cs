// Stand-in for the maker's tree list row state (PELMEDEX.Statistics.UI.Controls.TreeListRow): plain, XML-serializable data with no WPF types.
using System;
using System.Collections.Generic;

namespace PELMEDEX.Statistics.UI.Controls
{
    /// <summary>
    /// The expanded state of one row of a tree list and of its child rows.
    /// </summary>
    [Serializable]
    public class TreeListRow
    {
        public string Id { get; set; }

        public bool Expanded { get; set; }

        public List<TreeListRow> Children { get; set; }
    }
}

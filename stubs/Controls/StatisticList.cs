// Stand-in for the maker's statistic list and tree list helpers (PELMEDEX.Statistics.UI.Controls): the list's view model, saved column widths and expanded rows (attached to a ListView or TreeView), and the column header templates.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.Parameters;

namespace PELMEDEX.Statistics.UI.Controls
{
    /// <summary>
    /// What a statistic list shows: a header for the parameter column, a column per visible statistic
    /// of the group, and the rows of the watched list.
    /// </summary>
    public class StatisticListViewModel : INotifyPropertyChanged, IDisposable
    {
        private StatisticGroup _StatisticGroup;
        private WatchedStatisticList _WatchedStatisticList;

        public StatisticListViewModel(IParameterProvider parameterProvider, StatisticGroup statisticGroup, Func<Statistic, object> lookupKey, string header)
        {
            Guard.ArgumentNotNull(parameterProvider, "parameterProvider");
            Guard.ArgumentNotNull(lookupKey, "lookupKey");

            Header = header;
            _StatisticGroup = statisticGroup;
        }

        public string Header { get; private set; }

        /// <summary>
        /// The group whose visible statistics are the columns; setting it again shows its current statistics.
        /// </summary>
        public StatisticGroup StatisticGroup
        {
            get { return _StatisticGroup; }
            set
            {
                _StatisticGroup = value;
                OnPropertyChanged("StatisticGroup");
                OnPropertyChanged("Statistics");
            }
        }

        public IEnumerable<Statistic> Statistics
        {
            get { return _StatisticGroup == null ? Enumerable.Empty<Statistic>() : _StatisticGroup[StatisticVisibility.Visible].ToList(); }
        }

        public WatchedStatisticList WatchedStatisticList
        {
            get { return _WatchedStatisticList; }
            set
            {
                if (value == _WatchedStatisticList)
                {
                    return;
                }
                _WatchedStatisticList = value;
                OnPropertyChanged("WatchedStatisticList");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
            _WatchedStatisticList = null;
            _StatisticGroup = null;
            PropertyChanged = null;
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The expanded rows of the TreeView it is attached to (the ExpandedRows attached property), whose
    /// items are WatchedStatisticRow: Obtain reads them, Apply expands the rows again by id; the list is
    /// applied again whenever the tree's items change.
    /// </summary>
    public class StatisticTreeListExpandedRows
    {
        public static readonly DependencyProperty ExpandedRowsProperty =
            DependencyProperty.RegisterAttached("ExpandedRows", typeof(StatisticTreeListExpandedRows), typeof(StatisticTreeListExpandedRows),
                new PropertyMetadata(null, OnExpandedRowsChanged));

        private TreeView _TreeView;

        public StatisticTreeListExpandedRows()
        {
            TreeListRowList = new List<TreeListRow>();
        }

        public List<TreeListRow> TreeListRowList { get; set; }

        public static StatisticTreeListExpandedRows GetExpandedRows(DependencyObject element)
        {
            return (StatisticTreeListExpandedRows)element.GetValue(ExpandedRowsProperty);
        }

        public static void SetExpandedRows(DependencyObject element, StatisticTreeListExpandedRows value)
        {
            element.SetValue(ExpandedRowsProperty, value);
        }

        public void ObtainExpandedRows()
        {
            if (_TreeView == null)
            {
                return;
            }
            TreeListRowList = Obtain(_TreeView.Items.OfType<WatchedStatisticRow>());
        }

        public void ApplyExpandedRows()
        {
            if (_TreeView == null || TreeListRowList == null)
            {
                return;
            }
            Apply(_TreeView.Items.OfType<WatchedStatisticRow>().ToList(), TreeListRowList);
        }

        private static List<TreeListRow> Obtain(IEnumerable<WatchedStatisticRow> rows)
        {
            return rows.Where(row => row.IsExpanded)
                       .Select(row => new TreeListRow { Id = row.Id, Expanded = true, Children = Obtain(row.Children) })
                       .ToList();
        }

        private static void Apply(IList<WatchedStatisticRow> rows, IEnumerable<TreeListRow> saved)
        {
            foreach (TreeListRow savedRow in saved.Where(r => r != null))
            {
                WatchedStatisticRow row = rows.FirstOrDefault(r => r.Id == savedRow.Id);
                if (row == null)
                {
                    continue;
                }
                row.IsExpanded = savedRow.Expanded;
                if (savedRow.Children != null)
                {
                    Apply(row.Children, savedRow.Children);
                }
            }
        }

        private static void OnExpandedRowsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var treeView = d as TreeView;
            if (treeView == null)
            {
                return;
            }
            var oldRows = e.OldValue as StatisticTreeListExpandedRows;
            if (oldRows != null)
            {
                ((INotifyCollectionChanged)treeView.Items).CollectionChanged -= oldRows.TreeItemsChanged;
                oldRows._TreeView = null;
            }
            var newRows = e.NewValue as StatisticTreeListExpandedRows;
            if (newRows != null)
            {
                newRows._TreeView = treeView;
                ((INotifyCollectionChanged)treeView.Items).CollectionChanged += newRows.TreeItemsChanged;
                newRows.ApplyExpandedRows();
            }
        }

        private void TreeItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ApplyExpandedRows();
        }
    }

    /// <summary>
    /// Picks the header template of a statistic list column: the statistic template for a statistic
    /// column (header is a Statistic), the regular one otherwise.
    /// </summary>
    public class StatisticListColumnHeaderTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RegularSortColumnHeaderTemplate { get; set; }

        public DataTemplate StatisticColumnHeaderTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return item is Statistic ? StatisticColumnHeaderTemplate : RegularSortColumnHeaderTemplate;
        }
    }

    /// <summary>
    /// Header templates of statistic columns: the statistic's display string with no mark, or with an ascending or descending mark.
    /// </summary>
    public static class StatisticListResources
    {
        public static DataTemplate StatisticNoSortHeaderTemplate
        {
            get { return HeaderTemplates.Create(null, "DisplayString"); }
        }

        public static DataTemplate StatisticAscendingSortHeaderTemplate
        {
            get { return HeaderTemplates.Create("\u25B2", "DisplayString"); }
        }

        public static DataTemplate StatisticDescendingSortHeaderTemplate
        {
            get { return HeaderTemplates.Create("\u25BC", "DisplayString"); }
        }
    }
}

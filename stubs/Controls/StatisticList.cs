// Stand-in for the maker's statistic list and tree list helpers (PELMEDEX.Statistics.UI.Controls): the list's view model, the statistic columns of a list or tree list and their row comparer, expanded rows (attached to a TreeView), and the column header templates.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.Parameters;

namespace PELMEDEX.Statistics.UI.Controls
{
    /// <summary>
    /// What a statistic list shows: a header for the parameter column, a column per visible statistic
    /// of the group (Statistics follows them as they change), and the rows of the watched list.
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
            get { return _StatisticGroup == null ? Enumerable.Empty<Statistic>() : _StatisticGroup[StatisticVisibility.Visible]; }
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
    /// The statistic columns of a ListView's GridView or of a GridViewHeaderRowPresenter (a tree list's
    /// header row, whose columns the rows share): one column per statistic of Statistics (of a
    /// StatisticGroup, its visible statistics, followed as they change), headed by the statistic, after the
    /// columns the markup gives. A cell shows the row's (WatchedStatisticRow) watched statistic of that
    /// statistic's definition through CellTemplate; the column sorts rows by that statistic's value. A new
    /// column takes its saved width from the element's StatisticColumnWidths (the first ones also the saved
    /// order), and a sortable ListView is sorted again.
    /// </summary>
    public static class StatisticColumns
    {
        public static readonly DependencyProperty StatisticsProperty =
            DependencyProperty.RegisterAttached("Statistics", typeof(IEnumerable<Statistic>), typeof(StatisticColumns),
                new PropertyMetadata(null, OnStatisticsChanged));

        public static readonly DependencyProperty CellTemplateProperty =
            DependencyProperty.RegisterAttached("CellTemplate", typeof(DataTemplate), typeof(StatisticColumns));

        private static readonly DependencyProperty FollowerProperty =
            DependencyProperty.RegisterAttached("Follower", typeof(Follower), typeof(StatisticColumns));

        public static IEnumerable<Statistic> GetStatistics(DependencyObject element)
        {
            return (IEnumerable<Statistic>)element.GetValue(StatisticsProperty);
        }

        public static void SetStatistics(DependencyObject element, IEnumerable<Statistic> value)
        {
            element.SetValue(StatisticsProperty, value);
        }

        public static DataTemplate GetCellTemplate(DependencyObject element)
        {
            return (DataTemplate)element.GetValue(CellTemplateProperty);
        }

        public static void SetCellTemplate(DependencyObject element, DataTemplate value)
        {
            element.SetValue(CellTemplateProperty, value);
        }

        /// <summary>
        /// The watched statistic of the row whose statistic has the definition of <paramref name="statistic"/>, or null.
        /// </summary>
        internal static WatchedStatistic CellOf(IEnumerable<WatchedStatistic> watchedStatistics, Statistic statistic)
        {
            return watchedStatistics == null ? null : watchedStatistics.FirstOrDefault(ws => SameDefinition(ws.Statistic, statistic));
        }

        private static bool SameDefinition(Statistic x, Statistic y)
        {
            return x.StatisticDefinition != null && y.StatisticDefinition != null && x.StatisticDefinition.Id == y.StatisticDefinition.Id;
        }

        private static IEnumerable<Statistic> Shown(DependencyObject element)
        {
            var statistics = GetStatistics(element);
            var group = statistics as StatisticGroup;
            return group != null ? group[StatisticVisibility.Visible] : statistics;
        }

        private static void OnStatisticsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var follower = (Follower)d.GetValue(FollowerProperty);
            if (follower != null)
            {
                follower.Stop();
            }
            var source = Shown(d) as INotifyCollectionChanged;
            d.SetValue(FollowerProperty, source == null ? null : new Follower(d, source));
            Update(d);
        }

        private static void Update(DependencyObject element)
        {
            GridViewColumnCollection columns = StatisticColumnWidths.ColumnsOf(element);
            if (columns == null)
            {
                return;
            }
            List<Statistic> statistics = (Shown(element) ?? Enumerable.Empty<Statistic>()).ToList();
            bool first = !columns.Any(column => column.Header is Statistic);
            foreach (GridViewColumn column in columns.Where(c => c.Header is Statistic).ToList())
            {
                if (!statistics.Any(statistic => SameDefinition(statistic, (Statistic)column.Header)))
                {
                    columns.Remove(column);
                }
            }

            StatisticColumnWidths widths = StatisticColumnWidths.GetColumnWidths(element);
            foreach (Statistic statistic in statistics)
            {
                Statistic statistic1 = statistic;
                GridViewColumn column = columns.FirstOrDefault(c => c.Header is Statistic && SameDefinition((Statistic)c.Header, statistic1));
                if (column != null)
                {
                    column.Header = statistic;
                    continue;
                }
                column = new GridViewColumn { Header = statistic, CellTemplate = CreateCellTemplate(statistic, GetCellTemplate(element)) };
                ColumnSortComparer.SetComparer(column, new WatchedStatisticRowComparer { Statistic = statistic });
                columns.Add(column);
                if (widths != null && !first)
                {
                    widths.ApplyColumnWidth(column);
                }
            }
            if (widths != null && first)
            {
                widths.ApplyColumnWidthsAndOrder();
            }

            var listView = element as ListView;
            if (listView != null)
            {
                ListViewSortingExtender.Refresh(listView);
            }
        }

        private static DataTemplate CreateCellTemplate(Statistic statistic, DataTemplate cellTemplate)
        {
            // The row's list of watched statistics and its count, so a list that changes shows again.
            var content = new MultiBinding { Converter = new CellConverter(), ConverterParameter = statistic };
            content.Bindings.Add(new Binding("WatchedStatistics"));
            content.Bindings.Add(new Binding("WatchedStatistics.Count"));

            var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            presenter.SetBinding(ContentPresenter.ContentProperty, content);
            presenter.SetValue(ContentPresenter.ContentTemplateProperty, cellTemplate);

            var template = new DataTemplate { VisualTree = presenter };
            template.Seal();
            return template;
        }

        /// <summary>
        /// Updates the element's columns whenever the statistics it shows change.
        /// </summary>
        private class Follower
        {
            private readonly DependencyObject _Element;
            private readonly INotifyCollectionChanged _Source;

            public Follower(DependencyObject element, INotifyCollectionChanged source)
            {
                _Element = element;
                _Source = source;
                _Source.CollectionChanged += SourceChanged;
            }

            public void Stop()
            {
                _Source.CollectionChanged -= SourceChanged;
            }

            private void SourceChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                Update(_Element);
            }
        }

        private class CellConverter : IMultiValueConverter
        {
            public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return CellOf(values[0] as IEnumerable<WatchedStatistic>, (Statistic)parameter);
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// Compares rows (WatchedStatisticRow) of a statistic list in SortDirection: by the current value of the
    /// row's watched statistic of Statistic's definition, or, with no Statistic, by the row's parameter
    /// value's display string. A row without the value comes first.
    /// </summary>
    public class WatchedStatisticRowComparer : ISortComparer
    {
        public Statistic Statistic { get; set; }

        public ListSortDirection SortDirection { get; set; }

        public int Compare(object x, object y)
        {
            int result = Statistic == null
                             ? string.Compare(DisplayString(x), DisplayString(y), StringComparison.CurrentCultureIgnoreCase)
                             : Nullable.Compare(Value(x), Value(y));
            return SortDirection == ListSortDirection.Ascending ? result : -result;
        }

        private static string DisplayString(object row)
        {
            var statisticRow = row as WatchedStatisticRow;
            return statisticRow == null || statisticRow.ParameterValue == null ? null : statisticRow.ParameterValue.DisplayString;
        }

        private double? Value(object row)
        {
            var statisticRow = row as WatchedStatisticRow;
            WatchedStatistic cell = statisticRow == null ? null : StatisticColumns.CellOf(statisticRow.WatchedStatistics, Statistic);
            return cell == null ? (double?)null : cell.CurrentNormalizedValue;
        }
    }

    /// <summary>
    /// The expanded rows of the TreeView it is attached to (the ExpandedRows attached property), whose
    /// items are WatchedStatisticRow: Obtain reads them, Apply expands the rows again by id; a row added
    /// later at any level takes its saved state, the rows already there keep theirs.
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
            if (_TreeView == null)
            {
                return;
            }
            Apply(_TreeView.Items.OfType<WatchedStatisticRow>().ToList());
        }

        private static List<TreeListRow> Obtain(IEnumerable<WatchedStatisticRow> rows)
        {
            return rows.Where(row => row.IsExpanded)
                       .Select(row => new TreeListRow { Id = row.Id, Expanded = true, Children = Obtain(row.Children) })
                       .ToList();
        }

        // Gives the rows and their child rows their saved state, and follows their child rows.
        private void Apply(IEnumerable<WatchedStatisticRow> rows)
        {
            var saved = new Dictionary<string, bool>();
            Flatten(TreeListRowList, saved);
            foreach (WatchedStatisticRow row in rows.SelectMany(r => r.AllRows).ToList())
            {
                bool expanded;
                if (saved.TryGetValue(row.Id, out expanded))
                {
                    row.IsExpanded = expanded;
                }
                ((INotifyCollectionChanged)row.Children).CollectionChanged -= RowsChanged;
                ((INotifyCollectionChanged)row.Children).CollectionChanged += RowsChanged;
            }
        }

        private static void Flatten(IEnumerable<TreeListRow> rows, Dictionary<string, bool> saved)
        {
            foreach (TreeListRow row in (rows ?? Enumerable.Empty<TreeListRow>()).Where(r => r != null && r.Id != null))
            {
                saved[row.Id] = row.Expanded;
                Flatten(row.Children, saved);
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
                ((INotifyCollectionChanged)treeView.Items).CollectionChanged -= oldRows.RowsChanged;
                oldRows._TreeView = null;
            }
            var newRows = e.NewValue as StatisticTreeListExpandedRows;
            if (newRows != null)
            {
                newRows._TreeView = treeView;
                ((INotifyCollectionChanged)treeView.Items).CollectionChanged += newRows.RowsChanged;
                newRows.ApplyExpandedRows();
            }
        }

        // The tree's rows or a row's child rows changed: all rows again after a reset, else the added ones.
        private void RowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_TreeView == null)
            {
                return;
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                ApplyExpandedRows();
            }
            else if (e.Action == NotifyCollectionChangedAction.Add)
            {
                Apply(e.NewItems.OfType<WatchedStatisticRow>());
            }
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

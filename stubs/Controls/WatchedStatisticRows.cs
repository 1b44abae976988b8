// Stand-in for the maker's statistic list and tree data (PELMEDEX.Statistics.UI.Controls): rows of watched statistics, one row per parameter value, for a list (following the group's visible statistics) or a tree (also following the parameter value catalog); plain classes with no WPF controls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.Parameters;

namespace PELMEDEX.Statistics.UI.Controls
{
    /// <summary>
    /// One row: a parameter value, the visible statistics of the group for it, and child rows.
    /// Id is the row's path of parameter values, e.g. "Server=s1/SessionManager=sm1".
    /// </summary>
    public class WatchedStatisticRow : INotifyPropertyChanged
    {
        private readonly ObservableCollection<WatchedStatistic> _WatchedStatistics = new ObservableCollection<WatchedStatistic>();
        private bool _IsExpanded;

        internal WatchedStatisticRow(string parentId, IList<IStatisticParameterValue> path)
        {
            Path = path;
            ParameterValue = path[path.Count - 1];
            Id = (parentId == null ? string.Empty : parentId + "/") + ParameterValue.ParameterType.Id + "=" + ParameterValue.Value;
            WatchedStatistics = new ReadOnlyObservableCollection<WatchedStatistic>(_WatchedStatistics);
            ChildRows = new ObservableCollection<WatchedStatisticRow>();
            Children = new ReadOnlyObservableCollection<WatchedStatisticRow>(ChildRows);
        }

        public string Id { get; private set; }

        public IStatisticParameterValue ParameterValue { get; private set; }

        public ReadOnlyObservableCollection<WatchedStatistic> WatchedStatistics { get; private set; }

        public ReadOnlyObservableCollection<WatchedStatisticRow> Children { get; private set; }

        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                if (value == _IsExpanded)
                {
                    return;
                }
                _IsExpanded = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("IsExpanded"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal IList<IStatisticParameterValue> Path { get; private set; }

        internal ObservableCollection<WatchedStatisticRow> ChildRows { get; private set; }

        internal IEnumerable<WatchedStatisticRow> AllRows
        {
            get { return new[] { this }.Concat(ChildRows.SelectMany(child => child.AllRows)); }
        }

        /// <summary>
        /// Shows copies of the group's visible statistics with the path's values assigned. Statistics
        /// with the same lookup key share one watched statistic, kept while it is hidden.
        /// </summary>
        internal void ShowStatistics(StatisticGroup statisticGroup, Func<Statistic, object> lookupKey, Dictionary<object, WatchedStatistic> watched)
        {
            var statistics = new List<WatchedStatistic>();
            foreach (Statistic template in statisticGroup[StatisticVisibility.Visible])
            {
                var statistic = new Statistic(template);
                foreach (IStatisticParameterValue parameterValue in Path)
                {
                    statistic.AssignStatisticParameter(parameterValue);
                }
                object key = lookupKey(statistic);
                WatchedStatistic watchedStatistic;
                if (!watched.TryGetValue(key, out watchedStatistic))
                {
                    watchedStatistic = new WatchedStatistic(statistic);
                    watched.Add(key, watchedStatistic);
                }
                statistics.Add(watchedStatistic);
            }
            if (statistics.SequenceEqual(_WatchedStatistics))
            {
                return;
            }
            _WatchedStatistics.Clear();
            statistics.ForEach(_WatchedStatistics.Add);
        }
    }

    /// <summary>
    /// The rows of watched statistics of a statistic group, as a list or a tree shows them. The rows
    /// follow the group's visible statistics; the watcher service gives statistics newly shown the
    /// last value reported.
    /// </summary>
    public abstract class WatchedStatisticRows : IWatchedStatisticGroup
    {
        private readonly ObservableCollection<WatchedStatisticRow> _Rows = new ObservableCollection<WatchedStatisticRow>();
        private readonly Dictionary<object, WatchedStatistic> _Watched = new Dictionary<object, WatchedStatistic>();
        private readonly Func<Statistic, object> _LookupKey;
        private readonly INotifyCollectionChanged _VisibleStatistics;
        private volatile List<WatchedStatistic> _Shown = new List<WatchedStatistic>();

        protected WatchedStatisticRows(StatisticGroup statisticGroup, Func<Statistic, object> lookupKey)
        {
            Guard.ArgumentNotNull(statisticGroup, "statisticGroup");
            Guard.ArgumentNotNull(lookupKey, "lookupKey");

            StatisticGroup = statisticGroup;
            _LookupKey = lookupKey;
            Rows = new ReadOnlyObservableCollection<WatchedStatisticRow>(_Rows);
            _VisibleStatistics = statisticGroup[StatisticVisibility.Visible];
            _VisibleStatistics.CollectionChanged += VisibleStatisticsChanged;
        }

        public StatisticGroup StatisticGroup { get; private set; }

        public ReadOnlyObservableCollection<WatchedStatisticRow> Rows { get; private set; }

        // What the rows show, as of their last change: the watcher service reads it on the server's
        // thread too, while the rows change on the main thread.
        public IEnumerable<WatchedStatistic> WatchedStatistics
        {
            get { return _Shown; }
        }

        public virtual void Dispose()
        {
            _VisibleStatistics.CollectionChanged -= VisibleStatisticsChanged;
            _Rows.Clear();
            _Shown = new List<WatchedStatistic>();
        }

        protected ObservableCollection<WatchedStatisticRow> RowCollection
        {
            get { return _Rows; }
        }

        protected WatchedStatisticRow CreateRow(string parentId, IList<IStatisticParameterValue> path)
        {
            var row = new WatchedStatisticRow(parentId, path);
            row.ShowStatistics(StatisticGroup, _LookupKey, _Watched);
            return row;
        }

        // Takes what the rows now show; statistics newly shown get the last value reported, when this is being watched.
        protected void ShowLastValues()
        {
            _Shown = _Rows.SelectMany(row => row.AllRows).SelectMany(row => row.WatchedStatistics).ToList();
            IoCStatistic.Resolve<StatisticWatcherService>().ShowLastValues(this);
        }

        private void VisibleStatisticsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (WatchedStatisticRow row in _Rows.SelectMany(r => r.AllRows).ToList())
            {
                row.ShowStatistics(StatisticGroup, _LookupKey, _Watched);
            }
            ShowLastValues();
        }
    }

    /// <summary>
    /// The visible statistics of a group for each parameter value a provider gives: one row per value.
    /// </summary>
    public class WatchedStatisticList : WatchedStatisticRows
    {
        public WatchedStatisticList(IParameterProvider parameterProvider, StatisticGroup statisticGroup, Func<Statistic, object> lookupKey)
            : base(statisticGroup, lookupKey)
        {
            Guard.ArgumentNotNull(parameterProvider, "parameterProvider");

            foreach (IStatisticParameterValue value in parameterProvider.ParameterValues)
            {
                RowCollection.Add(CreateRow(null, new[] { value }));
            }
            ShowLastValues();
        }
    }

    /// <summary>
    /// The visible statistics of a group for a tree of parameter values: the first level has the values
    /// of the hierarchical parameter's first type, each next level the values of the next type that go
    /// with the values above it (from the parameter value catalog), leaving out what its filter rejects.
    /// The tree follows the catalog: rows are added and removed as its values change.
    /// </summary>
    public class WatchedStatisticTree : WatchedStatisticRows
    {
        private readonly List<ParameterTypeId> _Types;
        private readonly Func<ParameterValue, bool> _ValueFilter;

        public WatchedStatisticTree(HierarchicalParameter hierarchicalParameter, StatisticGroup statisticGroup)
            : base(statisticGroup, statistic => statistic.LookupKey)
        {
            Guard.ArgumentNotNull(hierarchicalParameter, "hierarchicalParameter");

            _Types = hierarchicalParameter.InitialFilter.Select(value => value.ParameterType).ToList();
            _ValueFilter = hierarchicalParameter.ValueFilter;
            UpdateLevel(RowCollection, null, new List<IStatisticParameterValue>());
            ShowLastValues();
            StatisticParameterValueCatalog.ParameterValuesChanged += CatalogChanged;
        }

        public override void Dispose()
        {
            StatisticParameterValueCatalog.ParameterValuesChanged -= CatalogChanged;
            base.Dispose();
        }

        // The catalog may change on any thread; the rows change on the main thread.
        private void CatalogChanged(object sender, EventArgs e)
        {
            MainThreadDispatcher.BeginExecute(Update);
        }

        private void Update()
        {
            UpdateLevel(RowCollection, null, new List<IStatisticParameterValue>());
            ShowLastValues();
        }

        private void UpdateLevel(ObservableCollection<WatchedStatisticRow> rows, string parentId, IList<IStatisticParameterValue> path)
        {
            if (path.Count == _Types.Count)
            {
                return;
            }

            ParameterTypeId type = _Types[path.Count];
            List<string> values = StatisticParameterValueCatalog.GetParameterValues(type, path.Select(pv => pv.ParameterValue))
                .Where(value => _ValueFilter == null || _ValueFilter(new ParameterValue(type, value)))
                .ToList();
            foreach (WatchedStatisticRow gone in rows.Where(row => !values.Contains(row.ParameterValue.Value)).ToList())
            {
                rows.Remove(gone);
            }
            for (int index = 0; index < values.Count; index++)
            {
                WatchedStatisticRow row = rows.FirstOrDefault(r => r.ParameterValue.Value == values[index]);
                if (row == null)
                {
                    var childPath = new List<IStatisticParameterValue>(path) { StatisticParameterValueFactory.CreateStatisticParameter(new ParameterValue(type, values[index])) };
                    row = CreateRow(parentId, childPath);
                    rows.Insert(index, row);
                }
                else if (rows.IndexOf(row) != index)
                {
                    rows.Move(rows.IndexOf(row), index);
                }
                UpdateLevel(row.ChildRows, row.Id, row.Path);
            }
        }
    }
}

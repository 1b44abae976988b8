// Stand-in for the maker's statistic list and tree data (PELMEDEX.Statistics.UI.Controls): rows of watched statistics, one row per parameter value, for a list or a tree of parameter values; plain classes with no WPF types.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
        private bool _IsExpanded;

        internal WatchedStatisticRow(string id, IStatisticParameterValue parameterValue, IList<WatchedStatistic> watchedStatistics, IList<WatchedStatisticRow> children)
        {
            Id = id;
            ParameterValue = parameterValue;
            WatchedStatistics = new ReadOnlyCollection<WatchedStatistic>(watchedStatistics);
            Children = new ReadOnlyCollection<WatchedStatisticRow>(children);
        }

        public string Id { get; private set; }

        public IStatisticParameterValue ParameterValue { get; private set; }

        public ReadOnlyCollection<WatchedStatistic> WatchedStatistics { get; private set; }

        public ReadOnlyCollection<WatchedStatisticRow> Children { get; private set; }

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

        internal IEnumerable<WatchedStatistic> AllWatchedStatistics
        {
            get { return WatchedStatistics.Concat(Children.SelectMany(child => child.AllWatchedStatistics)); }
        }

        /// <summary>
        /// A row for the parameter value: copies of the group's visible statistics with the path's values assigned.
        /// Statistics with the same lookup key share one watched statistic.
        /// </summary>
        internal static WatchedStatisticRow Create(string parentId, IList<IStatisticParameterValue> path, StatisticGroup statisticGroup,
                                                   Func<Statistic, object> lookupKey, Dictionary<object, WatchedStatistic> watched, IList<WatchedStatisticRow> children)
        {
            IStatisticParameterValue value = path[path.Count - 1];
            string id = (parentId == null ? string.Empty : parentId + "/") + value.ParameterType.Id + "=" + value.Value;
            var statistics = new List<WatchedStatistic>();
            foreach (Statistic template in statisticGroup[StatisticVisibility.Visible])
            {
                var statistic = new Statistic(template);
                foreach (IStatisticParameterValue parameterValue in path)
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
            return new WatchedStatisticRow(id, value, statistics, children ?? new List<WatchedStatisticRow>());
        }
    }

    /// <summary>
    /// The rows of watched statistics of a statistic group, as a list or a tree shows them.
    /// </summary>
    public abstract class WatchedStatisticRows : IWatchedStatisticGroup
    {
        private ObservableCollection<WatchedStatisticRow> _Rows;

        protected WatchedStatisticRows(StatisticGroup statisticGroup)
        {
            Guard.ArgumentNotNull(statisticGroup, "statisticGroup");

            StatisticGroup = statisticGroup;
        }

        public StatisticGroup StatisticGroup { get; private set; }

        public ReadOnlyObservableCollection<WatchedStatisticRow> Rows { get; private set; }

        public IEnumerable<WatchedStatistic> WatchedStatistics
        {
            get { return _Rows.SelectMany(row => row.AllWatchedStatistics).ToList(); }
        }

        public void Dispose()
        {
            _Rows.Clear();
        }

        protected void SetRows(IEnumerable<WatchedStatisticRow> rows)
        {
            _Rows = new ObservableCollection<WatchedStatisticRow>(rows);
            Rows = new ReadOnlyObservableCollection<WatchedStatisticRow>(_Rows);
        }
    }

    /// <summary>
    /// The visible statistics of a group for each parameter value a provider gives: one row per value.
    /// </summary>
    public class WatchedStatisticList : WatchedStatisticRows
    {
        public WatchedStatisticList(IParameterProvider parameterProvider, StatisticGroup statisticGroup, Func<Statistic, object> lookupKey)
            : base(statisticGroup)
        {
            Guard.ArgumentNotNull(parameterProvider, "parameterProvider");
            Guard.ArgumentNotNull(lookupKey, "lookupKey");

            var watched = new Dictionary<object, WatchedStatistic>();
            SetRows(parameterProvider.ParameterValues
                .Select(value => WatchedStatisticRow.Create(null, new[] { value }, statisticGroup, lookupKey, watched, null)));
        }
    }

    /// <summary>
    /// The visible statistics of a group for a tree of parameter values: the first level has the values
    /// of the hierarchical parameter's first type, each next level the values of the next type that go
    /// with the values above it (from the parameter value catalog), leaving out what its filter rejects.
    /// </summary>
    public class WatchedStatisticTree : WatchedStatisticRows
    {
        public WatchedStatisticTree(HierarchicalParameter hierarchicalParameter, StatisticGroup statisticGroup)
            : base(statisticGroup)
        {
            Guard.ArgumentNotNull(hierarchicalParameter, "hierarchicalParameter");

            var types = hierarchicalParameter.InitialFilter.Select(value => value.ParameterType).ToList();
            var watched = new Dictionary<object, WatchedStatistic>();
            SetRows(BuildLevel(null, new List<IStatisticParameterValue>(), types, hierarchicalParameter.ValueFilter, statisticGroup, watched));
        }

        private static List<WatchedStatisticRow> BuildLevel(string parentId, List<IStatisticParameterValue> path, List<ParameterTypeId> types,
                                                            Func<ParameterValue, bool> valueFilter, StatisticGroup statisticGroup, Dictionary<object, WatchedStatistic> watched)
        {
            var rows = new List<WatchedStatisticRow>();
            if (path.Count == types.Count)
            {
                return rows;
            }

            ParameterTypeId type = types[path.Count];
            foreach (string value in StatisticParameterValueCatalog.GetParameterValues(type, path.Select(pv => pv.ParameterValue)))
            {
                var parameterValue = new ParameterValue(type, value);
                if (valueFilter != null && !valueFilter(parameterValue))
                {
                    continue;
                }
                var childPath = new List<IStatisticParameterValue>(path) { StatisticParameterValueFactory.CreateStatisticParameter(parameterValue) };
                string id = (parentId == null ? string.Empty : parentId + "/") + type.Id + "=" + value;
                List<WatchedStatisticRow> children = BuildLevel(id, childPath, types, valueFilter, statisticGroup, watched);
                rows.Add(WatchedStatisticRow.Create(parentId, childPath, statisticGroup, statistic => statistic.LookupKey, watched, children));
            }
            return rows;
        }
    }
}

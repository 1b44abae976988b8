// Stand-in for the maker's statistics data model (PELMEDEX.Statistics.UI.DataModel): watched statistics and their groups, and the service that keeps watched statistics up to date with the values the server reports (a newly watched one gets the last value reported).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using PELMEDEX.Client.Common;
using PELMEDEX.Statistics.UI.DataModel.UpdateBuffer;

namespace PELMEDEX.Statistics.UI.DataModel
{
    // A statistic being watched and its latest value.
    public class WatchedStatistic : INotifyPropertyChanged
    {
        private double _CurrentNormalizedValue;

        public WatchedStatistic(Statistic statistic)
        {
            Guard.ArgumentNotNull(statistic, "statistic");

            Statistic = statistic;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Statistic Statistic { get; private set; }

        public string DisplayString
        {
            get { return Statistic.DisplayString; }
        }

        public double CurrentNormalizedValue
        {
            get { return _CurrentNormalizedValue; }
        }

        internal void SetValue(double value)
        {
            if (value == _CurrentNormalizedValue)
            {
                return;
            }
            _CurrentNormalizedValue = value;
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs("CurrentNormalizedValue"));
            }
        }
    }

    // What a WatchedStatisticGroupCollection holds: a set of watched statistics.
    public interface IWatchedStatisticGroup : IDisposable
    {
        IEnumerable<WatchedStatistic> WatchedStatistics { get; }
    }

    // The visible statistics of a statistic group, watched.
    public class WatchedStatisticGroup : IWatchedStatisticGroup
    {
        private readonly ObservableCollection<WatchedStatistic> _WatchedStatistics;

        public WatchedStatisticGroup(StatisticGroup statisticGroup)
        {
            Guard.ArgumentNotNull(statisticGroup, "statisticGroup");

            StatisticGroup = statisticGroup;
            _WatchedStatistics = new ObservableCollection<WatchedStatistic>(
                statisticGroup[StatisticVisibility.Visible].Select(statistic => new WatchedStatistic(statistic)));
        }

        public StatisticGroup StatisticGroup { get; private set; }

        public IEnumerable<WatchedStatistic> WatchedStatistics
        {
            get { return _WatchedStatistics; }
        }

        // Drops the statistic from this group and hides it in the statistic group.
        public void Remove(WatchedStatistic watchedStatistic)
        {
            if (_WatchedStatistics.Remove(watchedStatistic) && StatisticGroup.Contains(watchedStatistic.Statistic))
            {
                StatisticGroup[watchedStatistic.Statistic] = StatisticVisibility.Hidden;
            }
        }

        public void Dispose()
        {
            _WatchedStatistics.Clear();
        }
    }

    // Groups watched together: while watching, every group in the collection is registered with the
    // StatisticWatcherService.
    public class WatchedStatisticGroupCollection : ObservableCollection<IWatchedStatisticGroup>, IDisposable
    {
        public bool IsWatching { get; private set; }

        public void StartWatching()
        {
            if (IsWatching)
            {
                return;
            }
            IsWatching = true;
            foreach (IWatchedStatisticGroup group in this)
            {
                Service.StartWatchingStatistics(group);
            }
        }

        public void StopWatching()
        {
            if (!IsWatching)
            {
                return;
            }
            IsWatching = false;
            foreach (IWatchedStatisticGroup group in this)
            {
                Service.StopWatchingStatistics(group);
            }
        }

        public void Dispose()
        {
            StopWatching();
        }

        protected override void InsertItem(int index, IWatchedStatisticGroup item)
        {
            base.InsertItem(index, item);
            if (IsWatching)
            {
                Service.StartWatchingStatistics(item);
            }
        }

        protected override void RemoveItem(int index)
        {
            IWatchedStatisticGroup item = this[index];
            base.RemoveItem(index);
            if (IsWatching)
            {
                Service.StopWatchingStatistics(item);
            }
        }

        protected override void ClearItems()
        {
            if (IsWatching)
            {
                foreach (IWatchedStatisticGroup group in this)
                {
                    Service.StopWatchingStatistics(group);
                }
            }
            base.ClearItems();
        }

        private static StatisticWatcherService Service
        {
            get { return IoCStatistic.Resolve<StatisticWatcherService>(); }
        }
    }

    // Watches the statistics of a collection: ItemsUpdated tells that the collection holds new items.
    public class StatisticsWatcher : IDisposable
    {
        private ObservableCollectionEx<WatchedStatistic> _Statistics;

        public StatisticsWatcher(ObservableCollectionEx<WatchedStatistic> statistics)
        {
            Guard.ArgumentNotNull(statistics, "statistics");

            _Statistics = statistics;
            _Statistics.CollectionChanged += StatisticsCollectionChanged;
        }

        public event EventHandler ItemsUpdated;

        public bool IsWatching { get; private set; }

        internal IEnumerable<WatchedStatistic> Statistics
        {
            get { return _Statistics == null ? Enumerable.Empty<WatchedStatistic>() : _Statistics.ToList(); }
        }

        public void StartWatching()
        {
            IsWatching = true;
        }

        public void StopWatching()
        {
            IsWatching = false;
        }

        public void Dispose()
        {
            IsWatching = false;
            if (_Statistics != null)
            {
                _Statistics.CollectionChanged -= StatisticsCollectionChanged;
                _Statistics = null;
            }
        }

        // A change that leaves the collection empty gives nothing to watch and is not reported.
        private void StatisticsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var handler = ItemsUpdated;
            if (handler != null && _Statistics != null && _Statistics.Count > 0)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    // Keeps the watched sources (groups, update buffers) and hands the values the server reports to
    // the watched statistics; a newly watched statistic gets the last value reported for it.
    public class StatisticWatcherService
    {
        private readonly object _Lock = new object();
        private readonly List<object> _Sources = new List<object>();
        private readonly HashSet<WatchedStatistic> _Stopped = new HashSet<WatchedStatistic>();
        private readonly Dictionary<object, double> _LastValues = new Dictionary<object, double>();

        public void StartWatchingStatistics(IWatchedStatisticGroup group)
        {
            Start(group);
        }

        public void StartWatchingStatistics(StatisticUpdateBuffer updateBuffer)
        {
            Start(updateBuffer);
        }

        public void StopWatchingStatistics(IWatchedStatisticGroup group)
        {
            Stop(group);
        }

        public void StopWatchingStatistics(StatisticUpdateBuffer updateBuffer)
        {
            Stop(updateBuffer);
        }

        // Stops the updates of one statistic of a watched source.
        public void StopWatchingStatistics(WatchedStatistic watchedStatistic)
        {
            Guard.ArgumentNotNull(watchedStatistic, "watchedStatistic");

            lock (_Lock)
            {
                _Stopped.Add(watchedStatistic);
            }
        }

        // Host side: the server reports a value of a statistic; every watched statistic with that
        // lookup key gets it (through its buffer for buffered sources).
        // A statistic with an upper-bounded value provider (StatisticValueProviderServer) gets at most
        // the last value reported for its bound.
        public void UpdateStatisticValue(object lookupKey, double value)
        {
            Guard.ArgumentNotNull(lookupKey, "lookupKey");

            List<object> sources;
            lock (_Lock)
            {
                _LastValues[lookupKey] = value;
                sources = _Sources.ToList();
            }
            TryGetLastValue(lookupKey, out value);

            foreach (object source in sources)
            {
                var buffer = source as StatisticUpdateBuffer;
                var group = source as IWatchedStatisticGroup;
                IEnumerable<WatchedStatistic> statistics = buffer != null ? buffer.WatchedStatistics
                    : group != null ? group.WatchedStatistics
                    : Enumerable.Empty<WatchedStatistic>();

                // Copied first: a group's list is the one its view shows, and the main thread may change it meanwhile.
                foreach (WatchedStatistic statistic in statistics.ToList().Where(ws => Equals(ws.Statistic.LookupKey, lookupKey)))
                {
                    Deliver(buffer, statistic, value);
                }
            }
        }

        // Gives the statistics of a watched source the last value the server reported for each, so
        // a newly watched statistic does not wait for the next report. The lists and trees call it
        // when they show new statistics; a buffered source gets the values through its buffer.
        internal void ShowLastValues(object source)
        {
            lock (_Lock)
            {
                if (!_Sources.Contains(source))
                {
                    return;
                }
            }

            var buffer = source as StatisticUpdateBuffer;
            var group = source as IWatchedStatisticGroup;
            IEnumerable<WatchedStatistic> statistics = buffer != null ? buffer.Statistics
                : group != null ? group.WatchedStatistics
                : Enumerable.Empty<WatchedStatistic>();

            foreach (WatchedStatistic statistic in statistics.ToList())
            {
                double value;
                if (TryGetLastValue(statistic.Statistic.LookupKey, out value))
                {
                    Deliver(buffer, statistic, value);
                }
            }
        }

        // The last value reported for the key, at most the last value of its bound.
        private bool TryGetLastValue(object lookupKey, out double value)
        {
            UpperBoundedStatisticValueProviderFactory factory;
            IoCStatistic.Resolve<StatisticValueProviderServer>().StatisticValueProviderFactories.TryGetValue(lookupKey.ToString(), out factory);

            lock (_Lock)
            {
                if (!_LastValues.TryGetValue(lookupKey, out value))
                {
                    return false;
                }
                double bound;
                if (factory != null && _LastValues.TryGetValue(factory.UpperBoundStatisticIdentifier, out bound))
                {
                    value = Math.Min(value, bound);
                }
                return true;
            }
        }

        private void Deliver(StatisticUpdateBuffer buffer, WatchedStatistic statistic, double value)
        {
            lock (_Lock)
            {
                if (_Stopped.Contains(statistic))
                {
                    return;
                }
            }
            if (buffer != null)
            {
                buffer.Add(statistic, value);
            }
            else
            {
                statistic.SetValue(value);
            }
        }

        private void Start(object source)
        {
            Guard.ArgumentNotNull(source, "source");

            lock (_Lock)
            {
                if (!_Sources.Contains(source))
                {
                    _Sources.Add(source);
                }
            }
            ShowLastValues(source);
        }

        private void Stop(object source)
        {
            Guard.ArgumentNotNull(source, "source");

            lock (_Lock)
            {
                _Sources.Remove(source);
            }
        }
    }
}

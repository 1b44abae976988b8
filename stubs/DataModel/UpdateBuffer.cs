// Stand-in for the maker's statistics update buffering (PELMEDEX.Statistics.UI.DataModel.UpdateBuffer): values reported for a watcher's statistics are held until the update behavior applies them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PELMEDEX.Statistics.UI.DataModel.UpdateBuffer
{
    // Holds the values reported for the statistics of a StatisticsWatcher until its behavior applies them.
    public class StatisticUpdateBuffer : IDisposable
    {
        private readonly object _Lock = new object();
        private readonly Dictionary<WatchedStatistic, double> _Pending = new Dictionary<WatchedStatistic, double>();
        private StatisticsWatcher _Watcher;

        public StatisticUpdateBuffer(StatisticsWatcher watcher, ManualStatisticUpdateBehavior updateBehavior)
        {
            Guard.ArgumentNotNull(watcher, "watcher");
            Guard.ArgumentNotNull(updateBehavior, "updateBehavior");

            _Watcher = watcher;
            updateBehavior.Buffer = this;
        }

        internal IEnumerable<WatchedStatistic> WatchedStatistics
        {
            get
            {
                StatisticsWatcher watcher = _Watcher;
                return watcher == null || !watcher.IsWatching ? Enumerable.Empty<WatchedStatistic>() : watcher.Statistics;
            }
        }

        // The watcher's statistics, whether it is watching yet or not.
        internal IEnumerable<WatchedStatistic> Statistics
        {
            get
            {
                StatisticsWatcher watcher = _Watcher;
                return watcher == null ? Enumerable.Empty<WatchedStatistic>() : watcher.Statistics;
            }
        }

        internal void Add(WatchedStatistic statistic, double value)
        {
            lock (_Lock)
            {
                _Pending[statistic] = value;
            }
        }

        // Applies the held values; true when there were any.
        internal bool Flush()
        {
            List<KeyValuePair<WatchedStatistic, double>> pending;
            lock (_Lock)
            {
                pending = _Pending.ToList();
                _Pending.Clear();
            }

            foreach (KeyValuePair<WatchedStatistic, double> entry in pending)
            {
                entry.Key.SetValue(entry.Value);
            }
            return pending.Count > 0;
        }

        public void Dispose()
        {
            lock (_Lock)
            {
                _Pending.Clear();
            }
            _Watcher = null;
        }
    }

    // Applies a buffer's held values when the owner asks for it.
    public class ManualStatisticUpdateBehavior
    {
        public ManualStatisticUpdateBehavior(StatisticsWatcher watcher)
        {
            Guard.ArgumentNotNull(watcher, "watcher");
        }

        internal StatisticUpdateBuffer Buffer { get; set; }

        // True when held values were applied.
        public bool ManualUpdate()
        {
            StatisticUpdateBuffer buffer = Buffer;
            return buffer != null && buffer.Flush();
        }
    }
}

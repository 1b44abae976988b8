// Stand-in for the maker's queue control columns (PELMEDEX.Queues.UI.QueueControlColumns): the columns a queue shows, their saved form, the control's column set and the watcher of the column configurations.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using PELMEDEX.Queues.UI.QueueControl;

namespace PELMEDEX.Queues.UI.QueueControlColumns
{
    /// <summary>
    /// A column as saved with a view: its id and width.
    /// </summary>
    public class PersistedQueueColumn
    {
        public string ColumnId { get; set; }

        public double Width { get; set; }
    }

    public interface IQueueControlColumn
    {
        string DisplayString { get; }

        string GetCellContentAsString(IQueueInteraction queueInteraction);
    }

    /// <summary>
    /// A queue column. Its id names the interaction attribute it shows.
    /// </summary>
    public class QueueControlColumn : IQueueControlColumn
    {
        public QueueControlColumn(string id, string displayString)
        {
            Guard.ArgumentNotNullOrEmptyString(id, "id");
            Id = id;
            DisplayString = displayString;
            Width = double.NaN;
        }

        public string Id { get; private set; }

        public string DisplayString { get; private set; }

        public double Width { get; set; }

        public string GetCellContentAsString(IQueueInteraction queueInteraction)
        {
            if (queueInteraction == null || queueInteraction.Interaction == null)
            {
                return null;
            }
            return queueInteraction.Interaction.GetAttribute(Id);
        }
    }

    public class ObservableQueueControlColumnsCollectionChangedEventArgs : EventArgs
    {
        public ObservableQueueControlColumnsCollectionChangedEventArgs(NotifyCollectionChangedAction action)
        {
            Action = action;
        }

        public NotifyCollectionChangedAction Action { get; private set; }
    }

    /// <summary>
    /// An ordered collection of queue columns that reports each change.
    /// </summary>
    public class QueueColumnsCollection : ObservableCollection<QueueControlColumn>
    {
        public event EventHandler<ObservableQueueControlColumnsCollectionChangedEventArgs> QueueControlColumnsCollectionChanged;

        // Puts the columns with the given ids first, in that order; the others follow in their order.
        public void OrderColumns(IEnumerable<string> columnIds)
        {
            Guard.ArgumentNotNull(columnIds, "columnIds");
            var target = 0;
            foreach (var id in columnIds)
            {
                var column = this.FirstOrDefault(c => c.Id == id);
                if (column == null || IndexOf(column) < target)
                {
                    continue;
                }
                var index = IndexOf(column);
                if (index != target)
                {
                    Move(index, target);
                }
                target++;
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            var handler = QueueControlColumnsCollectionChanged;
            if (handler != null)
            {
                handler(this, new ObservableQueueControlColumnsCollectionChangedEventArgs(e.Action));
            }
        }
    }

    /// <summary>
    /// The columns a queue can show (the queue control's column set) and the ones it shows.
    /// </summary>
    public class QueueColumnConfigurations
    {
        // The queue control's column set: the id (the interaction attribute it shows) and the
        // display string of each column.
        private static readonly string[,] _ColumnSet =
        {
            { "Icon", "Icon" },
            { "Name", "Name" },
            { "Duration", "Duration" },
            { "State", "State" },
            { "Queue", "Queue" },
            { "Line", "Line" },
            { "User", "User" },
            { "Station", "Station" },
            { "AgentScore", "Agent Score" },
            { "CustomerScore", "Customer Score" }
        };

        public QueueColumnConfigurations()
        {
            AvailableColumns = new ObservableCollection<QueueControlColumn>();
            for (var i = 0; i < _ColumnSet.GetLength(0); i++)
            {
                AvailableColumns.Add(new QueueControlColumn(_ColumnSet[i, 0], _ColumnSet[i, 1]));
            }
            VisibleColumns = new QueueColumnsCollection();
        }

        public ObservableCollection<QueueControlColumn> AvailableColumns { get; private set; }

        public QueueColumnsCollection VisibleColumns { get; private set; }
    }

    public enum WatchManagerState
    {
        Stopped,
        Watching
    }

    public class WatchChangeEventArgs : EventArgs
    {
        public WatchChangeEventArgs(WatchManagerState state)
        {
            State = state;
        }

        public WatchManagerState State { get; private set; }
    }

    /// <summary>
    /// Watches the column configurations; WatchChanged reports each change of its state.
    /// </summary>
    public class QueueColumnConfigurationsWatcher
    {
        private WatchManagerState _State = WatchManagerState.Stopped;

        public QueueColumnConfigurationsWatcher()
        {
            ColumnConfigurations = new QueueColumnConfigurations();
        }

        public event EventHandler<WatchChangeEventArgs> WatchChanged;

        public QueueColumnConfigurations ColumnConfigurations { get; private set; }

        public WatchManagerState State
        {
            get { return _State; }
        }

        // True when the column set holds a column with this name.
        public bool ContainsColumnNamed(string columnName)
        {
            return ColumnConfigurations.AvailableColumns.Any(c => c.DisplayString == columnName);
        }

        public void StartWatching()
        {
            SetState(WatchManagerState.Watching);
        }

        public void StopWatching()
        {
            SetState(WatchManagerState.Stopped);
        }

        private void SetState(WatchManagerState state)
        {
            if (state == _State)
            {
                return;
            }
            _State = state;
            var handler = WatchChanged;
            if (handler != null)
            {
                handler(this, new WatchChangeEventArgs(state));
            }
        }
    }
}

// Stand-in for the maker's queue control (PELMEDEX.Queues.UI.QueueControl): the queue view model, the list control and its view, the selection, filters and context-menu event of a live queue.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PELMEDEX.Cafe.Interface.Dialogs;
using PELMEDEX.Client.Common.UI.ClipboardHelper;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.Queues.UI.InteractionCommands;
using PELMEDEX.Queues.UI.QueueControlColumns;

namespace PELMEDEX.Queues.UI.QueueControl
{
    // Called when a queue operation (starting or stopping a watch) has completed.
    public delegate void QueueOperationCompleteDelegate();

    public interface IQueueInteraction
    {
        Interaction Interaction { get; }
    }

    /// <summary>
    /// An interaction as it sits in a watched queue.
    /// </summary>
    public class QueueInteraction : IQueueInteraction
    {
        public QueueInteraction(Interaction interaction)
        {
            Guard.ArgumentNotNull(interaction, "interaction");
            Interaction = interaction;
        }

        public Interaction Interaction { get; private set; }
    }

    /// <summary>
    /// The current selection of a queue list; one object that follows the selection.
    /// </summary>
    public interface ISelectedInteraction : INotifyPropertyChanged
    {
        IQueueInteraction QueueInteraction { get; }

        IEnumerable<IQueueInteraction> QueueInteractions { get; }
    }

    public class SelectedInteraction : ISelectedInteraction
    {
        private IQueueInteraction _QueueInteraction;
        private IList<IQueueInteraction> _QueueInteractions;

        public event PropertyChangedEventHandler PropertyChanged;

        public IQueueInteraction QueueInteraction
        {
            get { return _QueueInteraction; }
        }

        public IEnumerable<IQueueInteraction> QueueInteractions
        {
            get { return _QueueInteractions; }
        }

        // Selects the given interactions (none clears the selection); the first is the current one.
        public void Select(IEnumerable<IQueueInteraction> queueInteractions)
        {
            _QueueInteractions = (queueInteractions ?? Enumerable.Empty<IQueueInteraction>()).ToList().AsReadOnly();
            _QueueInteraction = _QueueInteractions.FirstOrDefault();
            OnPropertyChanged("QueueInteraction");
            OnPropertyChanged("QueueInteractions");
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
    /// Raised when the context menu of an interaction row is about to open; the handler sets
    /// ContextMenu.
    /// </summary>
    public class InteractionContextMenuEventArgs : EventArgs
    {
        // Kept as a plain object so that the type loads without PresentationFramework.
        private object _ContextMenu;

        public InteractionContextMenuEventArgs(IQueueInteraction interaction, IQueueControlColumn column)
        {
            Interaction = interaction;
            Column = column;
        }

        public IQueueInteraction Interaction { get; private set; }

        // The column that was right-clicked, if any.
        public IQueueControlColumn Column { get; private set; }

        public ContextMenu ContextMenu
        {
            get { return (ContextMenu)_ContextMenu; }
            set { _ContextMenu = value; }
        }
    }

    /// <summary>
    /// The list part of a queue control: what it watches, its columns and its selection.
    /// </summary>
    public class QueueListViewControl
    {
        public QueueListViewControl()
        {
            SelectedInteraction = new SelectedInteraction();
            WatchedColumns = new QueueColumnsCollection();
        }

        public bool IsWatching { get; private set; }

        public QueueId WatchedQueue { get; private set; }

        public SelectedInteraction SelectedInteraction { get; private set; }

        public QueueColumnsCollection WatchedColumns { get; private set; }

        internal void StartWatching(QueueId queueId, QueueColumnsCollection columns)
        {
            WatchedQueue = queueId;
            WatchedColumns = columns;
            IsWatching = true;
        }

        internal void StopWatching()
        {
            IsWatching = false;
            WatchedQueue = null;
        }
    }

    /// <summary>
    /// Which interactions a queue list shows.
    /// </summary>
    public class QueueInteractionsFilters
    {
        public QueueInteractionsFilters(QueueListView queueListView)
        {
            Guard.ArgumentNotNull(queueListView, "queueListView");
            InteractionType = InteractionType.All;
            queueListView.InteractionsFilters = this;
        }

        internal QueueInteractionsFilters()
        {
            InteractionType = InteractionType.All;
        }

        public InteractionType InteractionType { get; set; }

        public bool HideDisconnectedInteractions { get; set; }
    }

    /// <summary>
    /// The WPF control that shows the interactions of one or more queues.
    /// </summary>
    public class QueueListView : Control, IDisposable
    {
        public QueueListViewControl QueueListViewControlBinder { get; set; }

        public EventHandler<InteractionContextMenuEventArgs> InteractionContextMenuOpeningEvent { get; set; }

        public ContextMenuEventHandler ColumnHeaderContextMenuOpeningEvent { get; set; }

        public bool IsDragSource { get; set; }

        public bool IsWatching { get; private set; }

        public QueueColumnsCollection WatchedColumns { get; private set; }

        internal QueueInteractionsFilters InteractionsFilters { get; set; }

        public void StartWatching(IEnumerable<InteractionQueue> queues, QueueColumnsCollection columns, QueueOperationCompleteDelegate operationComplete)
        {
            Guard.ArgumentNotNull(queues, "queues");
            WatchedColumns = columns;
            IsWatching = true;
            if (operationComplete != null)
            {
                operationComplete();
            }
        }

        public void StopWatching(QueueOperationCompleteDelegate operationComplete)
        {
            IsWatching = false;
            if (operationComplete != null)
            {
                operationComplete();
            }
        }

        public void Dispose()
        {
            StopWatching(null);
            QueueListViewControlBinder = null;
            InteractionContextMenuOpeningEvent = null;
            ColumnHeaderContextMenuOpeningEvent = null;
        }
    }

    /// <summary>
    /// The view model of a live queue: which queue it watches, its columns, toolbar commands and
    /// context menus. Derived view models fill in the toolbar and the menus.
    /// </summary>
    public class QueueControlViewModel : INotifyPropertyChanged, IDisposable
    {
        private bool _Expanded;
        private string _QueueName;
        private bool _IsQueueSuspended;
        private IEnumerable<IInteractionCommand> _ToolbarCommands;
        private List<PersistedQueueColumn> _PersistedQueueColumns;
        private IQueueControlColumn _SourceColumn;
        private bool _Disposed;

        public QueueControlViewModel(Session session)
        {
            Guard.ArgumentNotNull(session, "session");
            Session = session;
            QueueListViewControl = new QueueListViewControl();
            QueueInteractionsFilters = new QueueInteractionsFilters();
            ColumnConfigurationsWatcher = new QueueColumnConfigurationsWatcher();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler IsQueueSuspendedChanged;

        public Session Session { get; private set; }

        public QueueListViewControl QueueListViewControl { get; private set; }

        public QueueInteractionsFilters QueueInteractionsFilters { get; private set; }

        public QueueColumnConfigurationsWatcher ColumnConfigurationsWatcher { get; private set; }

        public QueueType QueueType { get; set; }

        public string QueueName
        {
            get { return _QueueName; }
            set
            {
                if (value == _QueueName)
                {
                    return;
                }
                _QueueName = value;
                OnQueueNameChanged(value);
                OnPropertyChanged("QueueName");
            }
        }

        public bool Expanded
        {
            get { return _Expanded; }
            set
            {
                if (value == _Expanded)
                {
                    return;
                }
                _Expanded = value;
                OnPropertyChanged("Expanded");
            }
        }

        // Set by whoever plays the server when the watched queue is suspended or resumed.
        public bool IsQueueSuspended
        {
            get { return _IsQueueSuspended; }
            set
            {
                if (value == _IsQueueSuspended)
                {
                    return;
                }
                _IsQueueSuspended = value;
                var handler = IsQueueSuspendedChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public IEnumerable<IInteractionCommand> ToolbarCommands
        {
            get { return _ToolbarCommands; }
            set
            {
                if (ReferenceEquals(value, _ToolbarCommands))
                {
                    return;
                }
                _ToolbarCommands = value;
                OnPropertyChanged("ToolbarCommands");
            }
        }

        /// <summary>
        /// Starts watching the column configurations: the visible columns are set up (from the
        /// saved ones, else all offered columns), then the toolbar.
        /// </summary>
        public void StartWatching()
        {
            if (_Disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            ApplyVisibleColumns();
            InitializeQueueColumns(ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns);
            InitializeToolbar();
            ColumnConfigurationsWatcher.StartWatching();
        }

        // Watches the queue named by QueueType and QueueName; without a name nothing is watched.
        public void StartQueueWatch(QueueOperationCompleteDelegate operationComplete)
        {
            QueueListViewControl.StopWatching();
            if (QueueType != QueueType.None && !string.IsNullOrEmpty(QueueName))
            {
                QueueListViewControl.StartWatching(new QueueId(QueueType, QueueName), ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns);
            }
            if (operationComplete != null)
            {
                operationComplete();
            }
        }

        public void StopQueueWatch(QueueOperationCompleteDelegate operationComplete)
        {
            QueueListViewControl.StopWatching();
            if (operationComplete != null)
            {
                operationComplete();
            }
        }

        public virtual void SetPersistedQueueColumns(List<PersistedQueueColumn> persistedQueueColumns)
        {
            _PersistedQueueColumns = persistedQueueColumns;
            if (ColumnConfigurationsWatcher.State == WatchManagerState.Watching)
            {
                ApplyVisibleColumns();
            }
        }

        public List<PersistedQueueColumn> GetVisibleColumnsForPersistence()
        {
            return ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns
                .Select(c => new PersistedQueueColumn { ColumnId = c.Id, Width = c.Width })
                .ToList();
        }

        public void InteractionContextMenuEventHandler(object sender, InteractionContextMenuEventArgs e)
        {
            _SourceColumn = e.Column;
            InteractionContextMenuEventHandlerFunction(sender, e);
        }

        // Offers every available column, checked when shown; choosing one shows or hides it.
        public void ColumnHeaderContextMenuEventHandler(object sender, ContextMenuEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }
            var configurations = ColumnConfigurationsWatcher.ColumnConfigurations;
            var menu = new ContextMenu();
            foreach (var column in configurations.AvailableColumns)
            {
                var columnCopy = column;
                var item = new MenuItem
                {
                    Header = column.DisplayString,
                    IsCheckable = true,
                    IsChecked = configurations.VisibleColumns.Contains(column)
                };
                item.Click += (s, a) =>
                {
                    if (!configurations.VisibleColumns.Remove(columnCopy))
                    {
                        configurations.VisibleColumns.Add(columnCopy);
                    }
                };
                menu.Items.Add(item);
            }
            element.ContextMenu = menu;
        }

        public void Dispose()
        {
            if (_Disposed)
            {
                return;
            }
            _Disposed = true;
            DeInitializeToolbar();
            StopQueueWatch(null);
            ColumnConfigurationsWatcher.StopWatching();
        }

        protected virtual void InitializeQueueColumns(QueueColumnsCollection queueColumns)
        {
        }

        protected virtual void InitializeToolbar()
        {
        }

        protected virtual void DeInitializeToolbar()
        {
        }

        protected virtual void InteractionContextMenuEventHandlerFunction(object sender, InteractionContextMenuEventArgs e)
        {
        }

        protected virtual void OpenOptionsDialog()
        {
        }

        protected virtual void OnQueueNameChanged(string queueName)
        {
        }

        // The list takes menu requests only while it watches a queue.
        protected bool IsQueueListEnabled(object sender)
        {
            return sender != null && QueueListViewControl.IsWatching;
        }

        protected IQueueControlColumn SourceColumn()
        {
            return _SourceColumn;
        }

        // The attribute of the current interaction; null when nothing is selected.
        protected string GetAttribute(string attributeName)
        {
            var queueInteraction = QueueListViewControl.SelectedInteraction.QueueInteraction;
            if (queueInteraction == null || queueInteraction.Interaction == null)
            {
                return null;
            }
            return queueInteraction.Interaction.GetAttribute(attributeName);
        }

        protected void CopySingleCellToClipboard(ISelectedInteraction selectedInteraction, Func<IQueueInteraction, string> cellTextAccessor)
        {
            if (selectedInteraction == null || selectedInteraction.QueueInteraction == null || cellTextAccessor == null)
            {
                return;
            }
            ClipboardHelper.SetClipboardText(cellTextAccessor(selectedInteraction.QueueInteraction));
        }

        // One line per selected interaction, its cells separated by tabs.
        protected void CopyWholeRowsToClipboard(ISelectedInteraction selectedInteraction, QueueColumnsCollection columns)
        {
            if (selectedInteraction == null || columns == null)
            {
                return;
            }
            var interactions = selectedInteraction.QueueInteractions != null && selectedInteraction.QueueInteractions.Any()
                ? selectedInteraction.QueueInteractions
                : new[] { selectedInteraction.QueueInteraction };
            var lines = interactions.Where(i => i != null)
                .Select(i => string.Join("\t", columns.Select(c => c.GetCellContentAsString(i))));
            ClipboardHelper.SetClipboardText(string.Join(Environment.NewLine, lines));
        }

        // Shows the keywords and the spotted count of the current interaction.
        protected void ShowKeywordsList(string keywordsAttributeName, string numberSpottedAttributeName, string title)
        {
            var text = string.Join(Environment.NewLine,
                new[] { GetAttribute(keywordsAttributeName), GetAttribute(numberSpottedAttributeName) }.Where(s => !string.IsNullOrEmpty(s)));
            CafeMessageBox.Show(text, title, CafeMessageBoxButtonGroup.OK, CafeMessageBoxIcon.Information);
        }

        private void ApplyVisibleColumns()
        {
            var configurations = ColumnConfigurationsWatcher.ColumnConfigurations;
            var visible = configurations.VisibleColumns;
            visible.Clear();
            if (_PersistedQueueColumns == null)
            {
                foreach (var column in configurations.AvailableColumns)
                {
                    visible.Add(column);
                }
                return;
            }
            foreach (var persisted in _PersistedQueueColumns)
            {
                var column = configurations.AvailableColumns.FirstOrDefault(c => c.Id == persisted.ColumnId);
                if (column != null && !visible.Contains(column))
                {
                    column.Width = persisted.Width;
                    visible.Add(column);
                }
            }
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
}

// Stand-in for the maker's queue control (PELMEDEX.Queues.UI.QueueControl): the queue view model, the list control that shows the interactions of the watched queues with its toolbar, the selection, filters and context-menu events of a live queue.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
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
    /// The list part of a queue control, shared by its view model and the list control bound to it:
    /// the queue the view model watches, its columns, filters, toolbar commands and the selection.
    /// Changed reports a new watch or new toolbar commands.
    /// </summary>
    public class QueueListViewControl
    {
        private IEnumerable<IInteractionCommand> _ToolbarCommands;

        internal QueueListViewControl(QueueInteractionsFilters interactionsFilters)
        {
            InteractionsFilters = interactionsFilters;
            SelectedInteraction = new SelectedInteraction();
            WatchedColumns = new QueueColumnsCollection();
        }

        internal event EventHandler Changed;

        public bool IsWatching
        {
            get { return WatchedQueue != null; }
        }

        public SelectedInteraction SelectedInteraction { get; private set; }

        // The columns of the watched queue, else those of the list that shows its own queues.
        public QueueColumnsCollection WatchedColumns { get; internal set; }

        internal InteractionQueue WatchedQueue { get; private set; }

        internal QueueInteractionsFilters InteractionsFilters { get; private set; }

        internal IEnumerable<IInteractionCommand> ToolbarCommands
        {
            get { return _ToolbarCommands; }
            set
            {
                _ToolbarCommands = value;
                OnChanged();
            }
        }

        internal void StartWatching(InteractionQueue queue, QueueColumnsCollection columns)
        {
            WatchedColumns = columns;
            WatchedQueue = queue;
            OnChanged();
        }

        internal void StopWatching()
        {
            WatchedQueue = null;
            OnChanged();
        }

        private void OnChanged()
        {
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Which interactions a queue list shows; Changed reports each change.
    /// </summary>
    public class QueueInteractionsFilters
    {
        private InteractionType _InteractionType = InteractionType.All;
        private bool _HideDisconnectedInteractions;

        public QueueInteractionsFilters(QueueListView queueListView)
        {
            Guard.ArgumentNotNull(queueListView, "queueListView");
            queueListView.InteractionsFilters = this;
        }

        internal QueueInteractionsFilters()
        {
        }

        internal event EventHandler Changed;

        public InteractionType InteractionType
        {
            get { return _InteractionType; }
            set
            {
                if (value == _InteractionType)
                {
                    return;
                }
                _InteractionType = value;
                OnChanged();
            }
        }

        public bool HideDisconnectedInteractions
        {
            get { return _HideDisconnectedInteractions; }
            set
            {
                if (value == _HideDisconnectedInteractions)
                {
                    return;
                }
                _HideDisconnectedInteractions = value;
                OnChanged();
            }
        }

        // True when the list shows this interaction: of the chosen type (All: any), and not
        // disconnected when those are hidden.
        internal bool Shows(Interaction interaction)
        {
            return (InteractionType == InteractionType.All || InteractionType == interaction.InteractionType)
                && !(HideDisconnectedInteractions && interaction.IsDisconnected);
        }

        private void OnChanged()
        {
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The WPF control that shows the interactions of one or more queues: the queues it watches
    /// itself, else the queue its bound list part watches; in the watched columns, through its own
    /// filters (else the list part's), under the list part's toolbar commands. It follows every
    /// change of those sources; selecting rows sets the list part's selection, and opening a row's
    /// or a column header's context menu raises the matching event.
    /// </summary>
    public class QueueListView : ContentControl, IDisposable
    {
        private readonly object _Lock = new object();
        private readonly ToolBar _ToolBar = new ToolBar { Visibility = Visibility.Collapsed };
        private readonly GridView _GridView = new GridView { AllowsColumnReorder = false };
        private readonly ListView _ListView = new ListView { SelectionMode = SelectionMode.Extended };
        private readonly ObservableCollection<IQueueInteraction> _Items = new ObservableCollection<IQueueInteraction>();
        private readonly List<Action> _Unfollow = new List<Action>();
        private List<QueueControlColumn> _ShownColumns = new List<QueueControlColumn>();
        private List<IInteractionCommand> _ShownCommands = new List<IInteractionCommand>();
        private List<InteractionQueue> _WatchedQueues;
        private QueueColumnsCollection _WatchedColumns;
        private QueueListViewControl _QueueListViewControlBinder;
        private QueueInteractionsFilters _InteractionsFilters;
        private int _RefreshPending;
        private int _CellsChanged;

        public QueueListView()
        {
            _ListView.View = _GridView;
            _ListView.ItemsSource = _Items;
            // An empty menu, so that a right-click raises ContextMenuOpening; the handler opens
            // the menus the events hand back.
            _ListView.ContextMenu = new ContextMenu();
            _ListView.ContextMenuOpening += ListViewContextMenuOpening;
            _ListView.SelectionChanged += ListViewSelectionChanged;
            var panel = new DockPanel();
            DockPanel.SetDock(_ToolBar, Dock.Top);
            panel.Children.Add(_ToolBar);
            panel.Children.Add(_ListView);
            Content = panel;
        }

        public QueueListViewControl QueueListViewControlBinder
        {
            get { return _QueueListViewControlBinder; }
            set
            {
                _QueueListViewControlBinder = value;
                PostRefresh();
            }
        }

        public EventHandler<InteractionContextMenuEventArgs> InteractionContextMenuOpeningEvent { get; set; }

        public ContextMenuEventHandler ColumnHeaderContextMenuOpeningEvent { get; set; }

        public bool IsDragSource { get; set; }

        public bool IsWatching { get; private set; }

        internal QueueInteractionsFilters InteractionsFilters
        {
            get { return _InteractionsFilters; }
            set
            {
                _InteractionsFilters = value;
                PostRefresh();
            }
        }

        // May be called off the UI thread; the list follows on the control's dispatcher.
        public void StartWatching(IEnumerable<InteractionQueue> queues, QueueColumnsCollection columns, QueueOperationCompleteDelegate operationComplete)
        {
            Guard.ArgumentNotNull(queues, "queues");
            lock (_Lock)
            {
                _WatchedQueues = queues.ToList();
                _WatchedColumns = columns;
                IsWatching = true;
            }
            PostRefresh();
            if (operationComplete != null)
            {
                operationComplete();
            }
        }

        public void StopWatching(QueueOperationCompleteDelegate operationComplete)
        {
            lock (_Lock)
            {
                _WatchedQueues = null;
                IsWatching = false;
            }
            PostRefresh();
            if (operationComplete != null)
            {
                operationComplete();
            }
        }

        public void Dispose()
        {
            StopWatching(null);
            _QueueListViewControlBinder = null;
            _InteractionsFilters = null;
            InteractionContextMenuOpeningEvent = null;
            ColumnHeaderContextMenuOpeningEvent = null;
            if (Dispatcher.CheckAccess())
            {
                Refresh();
            }
        }

        private void PostRefresh()
        {
            if (Interlocked.Exchange(ref _RefreshPending, 1) == 0)
            {
                Dispatcher.BeginInvoke(new Action(Refresh));
            }
        }

        private void SourceChanged(object sender, EventArgs e)
        {
            PostRefresh();
        }

        private void InteractionChanged(object sender, EventArgs e)
        {
            Interlocked.Exchange(ref _CellsChanged, 1);
            PostRefresh();
        }

        // Shows what the sources hold now and follows their changes.
        private void Refresh()
        {
            Interlocked.Exchange(ref _RefreshPending, 0);
            foreach (var unfollow in _Unfollow)
            {
                unfollow();
            }
            _Unfollow.Clear();

            var binder = _QueueListViewControlBinder;
            List<InteractionQueue> queues;
            QueueColumnsCollection columns;
            lock (_Lock)
            {
                queues = _WatchedQueues;
                columns = _WatchedColumns;
            }
            if (binder != null)
            {
                binder.Changed += SourceChanged;
                _Unfollow.Add(() => binder.Changed -= SourceChanged);
                if (queues == null)
                {
                    var binderQueue = binder.WatchedQueue;
                    queues = binderQueue != null ? new List<InteractionQueue> { binderQueue } : null;
                    columns = binder.WatchedColumns;
                }
                else
                {
                    binder.WatchedColumns = columns;
                }
            }
            var filters = _InteractionsFilters ?? (binder != null ? binder.InteractionsFilters : null);
            if (filters != null)
            {
                filters.Changed += SourceChanged;
                _Unfollow.Add(() => filters.Changed -= SourceChanged);
            }

            ShowColumns(columns);
            ShowToolbar(binder != null ? binder.ToolbarCommands : null);
            ShowInteractions(queues ?? new List<InteractionQueue>(), filters);
        }

        private void ShowColumns(QueueColumnsCollection columns)
        {
            var shown = new List<QueueControlColumn>();
            if (columns != null)
            {
                columns.QueueControlColumnsCollectionChanged += SourceChanged;
                _Unfollow.Add(() => columns.QueueControlColumnsCollectionChanged -= SourceChanged);
                shown = columns.ToList();
            }
            if (shown.SequenceEqual(_ShownColumns))
            {
                // The same columns: their widths may have been set again.
                foreach (var gridColumn in _GridView.Columns)
                {
                    var width = BindingOperations.GetBindingExpression(gridColumn, GridViewColumn.WidthProperty);
                    if (width != null)
                    {
                        width.UpdateTarget();
                    }
                }
                return;
            }
            _ShownColumns = shown;
            _GridView.Columns.Clear();
            foreach (var column in shown)
            {
                var gridColumn = new GridViewColumn
                {
                    Header = column.DisplayString,
                    DisplayMemberBinding = new Binding { Converter = new CellConverter(column) }
                };
                // A width the user drags is the column's width, kept with the view.
                BindingOperations.SetBinding(gridColumn, GridViewColumn.WidthProperty, new Binding("Width") { Source = column, Mode = BindingMode.TwoWay });
                _GridView.Columns.Add(gridColumn);
            }
        }

        private void ShowToolbar(IEnumerable<IInteractionCommand> commands)
        {
            var shown = new List<IInteractionCommand>();
            if (commands != null)
            {
                var notifying = commands as INotifyCollectionChanged;
                if (notifying != null)
                {
                    notifying.CollectionChanged += SourceChanged;
                    _Unfollow.Add(() => notifying.CollectionChanged -= SourceChanged);
                }
                shown = commands.ToList();
            }
            if (shown.SequenceEqual(_ShownCommands))
            {
                return;
            }
            _ShownCommands = shown;
            _ToolBar.Items.Clear();
            foreach (var command in shown)
            {
                // A command without an id or header marks a separator.
                if (command.Header == null || string.IsNullOrEmpty(command.Id))
                {
                    _ToolBar.Items.Add(new Separator());
                }
                else if (command.IsCheckable)
                {
                    _ToolBar.Items.Add(new ToggleButton { Content = command.Header, Command = command, IsChecked = command.IsChecked });
                }
                else
                {
                    _ToolBar.Items.Add(new Button { Content = command.Header, Command = command });
                }
            }
            _ToolBar.Visibility = shown.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        // Lists the interactions of the queues, each once, in the queues' order, through the
        // filters; a row already listed stays (and keeps its selection).
        private void ShowInteractions(List<InteractionQueue> queues, QueueInteractionsFilters filters)
        {
            var interactions = new List<Interaction>();
            foreach (var manager in queues.Select(q => q.InteractionsManager).Distinct())
            {
                manager.QueueInteractionsChanged += SourceChanged;
                _Unfollow.Add(() => manager.QueueInteractionsChanged -= SourceChanged);
            }
            foreach (var queue in queues)
            {
                foreach (var interaction in queue.InteractionsManager.GetQueueInteractions(queue.QueueId))
                {
                    if (interaction == null || interactions.Contains(interaction))
                    {
                        continue;
                    }
                    interactions.Add(interaction);
                    interaction.Changed += InteractionChanged;
                    _Unfollow.Add(() => interaction.Changed -= InteractionChanged);
                }
            }
            var shown = interactions.Where(i => filters == null || filters.Shows(i)).ToList();
            for (var i = 0; i < shown.Count; i++)
            {
                var index = i;
                while (index < _Items.Count && _Items[index].Interaction != shown[i])
                {
                    index++;
                }
                if (index == _Items.Count)
                {
                    _Items.Insert(i, new QueueInteraction(shown[i]));
                }
                else if (index != i)
                {
                    _Items.Move(index, i);
                }
            }
            while (_Items.Count > shown.Count)
            {
                _Items.RemoveAt(_Items.Count - 1);
            }
            if (Interlocked.Exchange(ref _CellsChanged, 0) == 1)
            {
                // The cells read the interactions' attributes again.
                _ListView.Items.Refresh();
            }
        }

        private void ListViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var binder = _QueueListViewControlBinder;
            if (binder != null)
            {
                binder.SelectedInteraction.Select(_ListView.SelectedItems.Cast<IQueueInteraction>());
            }
        }

        // A right-click on a column header raises ColumnHeaderContextMenuOpeningEvent with the
        // header, on a row InteractionContextMenuOpeningEvent with its interaction and the column
        // under the mouse; the menu each hands back opens.
        private void ListViewContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            e.Handled = true;
            var source = e.OriginalSource as DependencyObject;
            var header = Ancestor<GridViewColumnHeader>(source);
            if (header != null)
            {
                var headerHandler = ColumnHeaderContextMenuOpeningEvent;
                if (headerHandler != null && header.Column != null)
                {
                    headerHandler(header, e);
                    Open(header.ContextMenu, header);
                }
                return;
            }
            var item = Ancestor<ListViewItem>(source);
            var handler = InteractionContextMenuOpeningEvent;
            if (item == null || handler == null)
            {
                return;
            }
            var args = new InteractionContextMenuEventArgs(item.Content as IQueueInteraction, ColumnAt(source));
            handler(this, args);
            Open(args.ContextMenu, item);
        }

        // The column of the row cell that holds the element; null outside a cell.
        private IQueueControlColumn ColumnAt(DependencyObject element)
        {
            while (element != null && !(ParentOf(element) is GridViewRowPresenter))
            {
                element = ParentOf(element);
            }
            if (element == null)
            {
                return null;
            }
            var row = (GridViewRowPresenter)ParentOf(element);
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(row) && i < _ShownColumns.Count; i++)
            {
                if (VisualTreeHelper.GetChild(row, i) == element)
                {
                    return _ShownColumns[i];
                }
            }
            return null;
        }

        private static T Ancestor<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                element = ParentOf(element);
            }
            return (T)element;
        }

        private static DependencyObject ParentOf(DependencyObject element)
        {
            return element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }

        private static void Open(ContextMenu menu, UIElement target)
        {
            if (menu == null)
            {
                return;
            }
            menu.PlacementTarget = target;
            menu.IsOpen = true;
        }

        // A cell's text: the column's content of the row's interaction.
        private sealed class CellConverter : IValueConverter
        {
            private readonly IQueueControlColumn _Column;

            public CellConverter(IQueueControlColumn column)
            {
                _Column = column;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return _Column.GetCellContentAsString(value as IQueueInteraction);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return Binding.DoNothing;
            }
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
            QueueInteractionsFilters = new QueueInteractionsFilters();
            QueueListViewControl = new QueueListViewControl(QueueInteractionsFilters);
            ColumnConfigurationsWatcher = new QueueColumnConfigurationsWatcher();
            QueueListViewControl.Changed += QueueListViewControlChanged;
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

        // Whether the server holds the watched queue suspended.
        public bool IsQueueSuspended
        {
            get { return _IsQueueSuspended; }
            private set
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
                QueueListViewControl.ToolbarCommands = value;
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
                QueueListViewControl.StartWatching(new InteractionQueue(InteractionsManager.GetInstance(Session), new QueueId(QueueType, QueueName)),
                    ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns);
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

        // Offers every available column, checked when shown; choosing one shows or hides it. The
        // last entry opens the queue's options dialog.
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
            var options = new MenuItem { Header = "Options..." };
            options.Click += (s, a) => OpenOptionsDialog();
            menu.Items.Add(new Separator());
            menu.Items.Add(options);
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
            QueueListViewControl.Changed -= QueueListViewControlChanged;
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

        // The list takes menu requests only while it, or the list part of this model, watches a queue.
        protected bool IsQueueListEnabled(object sender)
        {
            var queueListView = sender as QueueListView;
            return sender != null && (QueueListViewControl.IsWatching || (queueListView != null && queueListView.IsWatching));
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

        // Follows the server's suspended state of the watched queue while one is watched.
        private void QueueListViewControlChanged(object sender, EventArgs e)
        {
            var manager = InteractionsManager.GetInstance(Session);
            manager.QueueSuspendedChanged -= UpdateIsQueueSuspended;
            if (QueueListViewControl.IsWatching)
            {
                manager.QueueSuspendedChanged += UpdateIsQueueSuspended;
            }
            UpdateIsQueueSuspended(sender, e);
        }

        // A queue not watched is not suspended.
        private void UpdateIsQueueSuspended(object sender, EventArgs e)
        {
            var queue = QueueListViewControl.WatchedQueue;
            IsQueueSuspended = queue != null && queue.InteractionsManager.IsQueueSuspended(queue.QueueId);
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

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using PELMEDEX.Cafe.Interface.Dialogs;
using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.Client.Common;
using PELMEDEX.Client.Common.Security;
using PELMEDEX.Client.Common.Threading;
using PELMEDEX.Client.Common.UI.UserPicture;
using PELMEDEX.Client.Resources;
using PELMEDEX.Client.Resources.Supervisor.SupervisorGeneric;
using PELMEDEX.Client.Resources.Supervisor.Toolbar;
using PELMEDEX.Components;
using PELMEDEX.Queues.UI.QueueControl;
using PELMEDEX.Queues.UI.QueueControl.UserPermissions;
using PELMEDEX.Queues.UI.QueueControlColumns;
using PELMEDEX.ResourcesCommon;
using PELMEDEX.Statistics.UI.Charts;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.Alerts;
using PELMEDEX.Statistics.UI.Controls.Helpers;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.AlertService;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Queues;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Statistics.UI.DataModel.UpdateBuffer;
using PELMEDEX.Statistics.UI.Controls.Wizard;
using PELMEDEX.Supervisor.Common.Module;
using PELMEDEX.Supervisor.Common.Module.ListenToQueue;
using PELMEDEX.Supervisor.Common.Module.CommonDialogs;
using PELMEDEX.Supervisor.SystemStats.Module.Properties;

namespace PELMEDEX.Supervisor.SystemStats.Module.QueuesView
{
    internal class Queues_ViewModel : ISupervisorViewModel, IDisposable, INotifyPropertyChanged, ICursorOwner, IQueueViewModel
    {
        #region data members
        // watching
        private readonly object _watchLock = new object();

        // Threading and cancellation
        private CancellationTokenSource _statisticsTokenSource;
        private readonly object _statisticsTokenSourceLock = new object();
        private readonly TaskScheduler _uiScheduler;

        // Statistics management
        private readonly Queue<Entry> _statisticEntries = new Queue<Entry>();
        private readonly object _statisticEntriesLock = new object();

        // Queue management
        private ObservableCollectionEx<WatchedStatistic> _statisticsCollection;
        private StatisticsWatcher _statisticsWatcher;
        private QueueTypeParameter _QueueTypeParameter;
        private InteractionTypeParameter _InteractionTypeParameter;
        private QueueListView _QueueListView = new QueueListView();

        // Queue name threading
        private Thread _QueueNamesLoadedThread;
        private bool _ThreadAbortFlag;
        private readonly object _StartWatchingQueueCountLock = new object();
        private readonly object _ThreadAbortLock = new object();

        // Queue statistics
        private StatisticUpdateBuffer _QueueStatisticUpdateBuffer;
        private ManualStatisticUpdateBehavior _QueueStatisticUpdateBehavior;
        
        // View model members
        private readonly List<ContextMenuCommand> _QueueListContextMenuCommands = new List<ContextMenuCommand>();
        private Queues_PersistenceModel _PersistenceModel;
        private bool _Initialized;
        private Session _Session;
        private Queue_Model _QueueModel = new Queue_Model();
        private ObservableCollection<IStatisticParameter> _HeaderParameters;
        private IStatisticParameterValue _SelectedQueueName;
        private WatchedStatistic _SelectedQueueNameWatchedStatistic;

        private Dictionary<QueueType, IStatisticParameterValue> _QueueMap = new Dictionary<QueueType, IStatisticParameterValue>();
        private Dictionary<QueueType, List<PersistedQueueColumn>> _QueueColumnMap = new Dictionary<QueueType, List<PersistedQueueColumn>>();
        private readonly Dictionary<QueueType, String> _InteractionTypeMap = new Dictionary<QueueType, String>();

        // Sorting
        private IComparer _QueueNamesComparer;
        private int _SortTrigger;
        private bool _SortRequired;

        // Queue list width
        private double _InitialQueueListWidth;
        private readonly ActualWidthBinder _QueueListWidthBinder = new ActualWidthBinder();

        // Hibernation
        private bool _IsHibernated;

        // Listen to queue
        private SupervisorToggleCommand _ListenToQueueCommand;
        private readonly IListenToQueueService _ListenToQueueService = ComponentContainerLocator.RootComponentContainer.Resolve<IListenToQueueService>();

        // Timer
        private readonly DispatcherTimer _QueueStatisticsUpdateTimer = new DispatcherTimer(DispatcherPriority.Normal);

        // Cursor
        private Cursor _Cursor;

        // Enabling
        private bool _IsEnabled;

        // Abort flag
        private readonly bool _AbortFlag;

        // Queue name parameter type
        private static readonly ParameterTypeId QueueName = new ParameterTypeId(MyParameterType.QueueName);
        #endregion
        
        #region constructor
        public Queues_ViewModel()
        {
            using (TraceTopics.SystemModule.scope())
            {
                var userAccessListPermissions = ComponentContainerLocator.RootComponentContainer.Resolve<IUserAccessListPermissions>();
                // Without at least one of the four queue list permissions the view cannot show
                // anything, so construction fails with NoQueuesException.
                if (!userAccessListPermissions.HasAccessList(PermissionName.AccessListNames.ViewUserQueueList) &&
                    !userAccessListPermissions.HasAccessList(PermissionName.AccessListNames.ViewWorkgroupQueueList) &&
                    !userAccessListPermissions.HasAccessList(PermissionName.AccessListNames.ViewStationQueueList) &&
                    !userAccessListPermissions.HasAccessList(PermissionName.AccessListNames.ViewLineQueueList))
                    throw new NoQueuesException();

                // The icon for any queue name follows the currently selected queue type.
                // Generic.Error is shown before a type is chosen. Dispose unregisters this with
                // null.
                StatisticParameterValueImageService.RegisterParameterImage(QueueName, (pv) => _QueueTypeParameter != null && _QueueTypeParameter.SelectedParameterValue != null
                                        ? _QueueTypeParameter.SelectedParameterValue.Image
                                        : Generic.Error);

                CreateCommands();

                _statisticsCollection = new ObservableCollectionEx<WatchedStatistic>();
                _statisticsWatcher = new StatisticsWatcher(_statisticsCollection);
                // The constructor must run on the UI thread, because this scheduler is later used
                // to publish the collection and the selection.
                _uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                _statisticsWatcher.ItemsUpdated += OnWatchedStatisticsUpdated;

                _QueueStatisticsUpdateTimer.Interval = TimeSpan.FromSeconds(1);
                _QueueStatisticsUpdateTimer.Tick += QueueStatisticsUpdate;

                // Station and Workgroup queues start with Call as their remembered interaction
                // type. Other types fall back to the first available value in QueueTypeChanged.
                _InteractionTypeMap.Add(QueueType.Station, InteractionType.Call.ToString());
                _InteractionTypeMap.Add(QueueType.Workgroup, InteractionType.Call.ToString());

                _QueueModel.IsQueueSuspendedChanged += OnQueueModelIsQueueSuspendedChanged;
            }
        }
        #endregion

        private void OnQueueModelIsQueueSuspendedChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsSuspended");
        }

        /// <summary>
        /// Gets whether or not the selected queue is suspended
        /// </summary>
        public bool IsSuspended
        {
            get { return _QueueModel != null && _QueueModel.IsQueueSuspended; }
        }

        /// <summary>
        /// The queue type parameter model
        /// </summary>
        public QueueTypeParameter QueueTypeParameter
        {
            get { return _QueueTypeParameter; }
            set
            {
                using (TraceTopics.SystemModule.scope())
                {
                    if (value == _QueueTypeParameter)
                        return;

                    // Unsubscribe from the queue type parameter
                    if (_QueueTypeParameter != null)
                    {
                        _QueueTypeParameter.QueueNamesLoading -= QueueNamesLoading;
                        _QueueTypeParameter.QueueNamesLoaded -= QueueNamesLoaded;
                    }

                    // Assign the queue type parameter
                    _QueueTypeParameter = value;

                    // Subscribe to the queue type parameter
                    if (_QueueTypeParameter != null)
                    {
                        _QueueTypeParameter.QueueNamesLoading += QueueNamesLoading;
                        _QueueTypeParameter.QueueNamesLoaded += QueueNamesLoaded;
                    }

                    // Notify that we have changed
                    OnPropertyChanged("QueueTypeParameter");
                }
            }
        }

        /// <summary>
        /// Sets the wait cursor to true while queue names are loading/unloading
        /// </summary>
        private void QueueNamesLoading(object sender, EventArgs e)
        {
            SetWaitCursor();
        }

        /// <summary>
        /// Gets or sets the interaction type parameter that is associated with this view
        /// </summary>
        public InteractionTypeParameter InteractionTypeParameter
        {
            get { return _InteractionTypeParameter; }
            set
            {
                if (value == _InteractionTypeParameter)
                    return;

                if (_InteractionTypeParameter != null)
                {
                    _InteractionTypeParameter.SelectedStatisticParameterChanged -= InteractionTypeChanged;
                }

                _InteractionTypeParameter = value;
                
                if (_InteractionTypeParameter != null)
                {
                    _InteractionTypeParameter.SelectedStatisticParameterChanged += InteractionTypeChanged;
                }
                OnPropertyChanged("InteractionTypeParameter");
            }
        }

        /// <summary>
        /// Gets or sets the list of header parameters associated with this view
        /// </summary>
        public ObservableCollection<IStatisticParameter> HeaderParameters
        {
            get { return _HeaderParameters; }
            set
            {
                if(value == _HeaderParameters)
                    return;
                _HeaderParameters = value;
                OnPropertyChanged("HeaderParameters");
            }
        }

        /// <summary>
        /// Gets or sets the selected queue name property. Is updated from the
        /// queue name combo box
        /// </summary>
        private IStatisticParameterValue SelectedQueueName
        {
            get { return _SelectedQueueName; }
            set
            {
                if (ReferenceEquals(value, _SelectedQueueName))
                    return;

                // Names that differ only by case count as the same queue, matching the comparisons
                // used when queue names are reloaded.
                if (value != null && _SelectedQueueName != null)
                {
                    if (_SelectedQueueName.Value.Equals(value.Value, StringComparison.InvariantCultureIgnoreCase))
                        return;
                }

                // Null or blank names are ignored, so a blank value never replaces the current
                // selection.
                if (value == null || string.IsNullOrWhiteSpace(value.Value)) 
                    return;

                using (TraceTopics.SystemModule.scope("Queue name changed to {}", value))
                {
                    // Changing the watch runs through AsyncWrapper, so the wait cursor and
                    // _watchLock do not hold the caller. Faults go to the main-thread handler.
                    AsyncWrapper.Current.Execute(() => ChangeQueueWatchAsync(value),
                        exceptionHandler: Initializer.MainThreadExceptionHandler);
                    OnPropertyChanged("SelectedQueueName");
                    OnPropertyChanged("TooltipOnTab");
                }
            }
        }

        /// <summary>
        /// Gets or sets the hydratable persistence model for this view
        /// </summary>
        private Queues_PersistenceModel PersistenceModel
        {
            get { return _PersistenceModel ?? (_PersistenceModel = new Queues_PersistenceModel()); }
            set
            {
                if (_PersistenceModel == value)
                    return;

                if (_PersistenceModel != null)
                    _PersistenceModel.Dispose();

                _PersistenceModel = value;
            }
        }

        /// <summary>
        /// Gets or sets the queue control part of the ui
        /// </summary>
        public QueueListView QueueListView
        {
            get { return _QueueListView; }
            set
            {
                if (value == _QueueListView)
                    return;

                if (_QueueListView != null)
                    _QueueListView.Dispose();

                _QueueListView = value;
                OnPropertyChanged("QueueListView");
            }
        }

        public void QueueNameSelectionChangedHandler(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Begins watching on the passed queue name
        /// </summary>
        /// <param name="value">The queue name to watch</param>
        private void ChangeQueueWatchAsync(IStatisticParameterValue value)
        {
            if (_QueueModel == null)
                return;

            // Shares _watchLock with StartWatches and StopWatches, so a queue switch does not
            // interleave with a session or hibernation start or stop.
            lock (_watchLock)
            {
                _QueueStatisticsUpdateTimer.Stop();

                // Assumes _QueueTypeParameter is set. This runs only after a selection, which
                // happens after InitializeViewModel has assigned it.
                _QueueModel.QueueType = _QueueTypeParameter.SelectedQueueType;

                // Set it so that upon hydration, the queue can be reapplied
                _SelectedQueueName = value;
                OnPropertyChanged("TooltipOnTab");
                // Recording the name per queue type lets a later type switch or a hydration
                // reselect the same queue.
                _QueueMap[_QueueTypeParameter.SelectedQueueType] = value;

                if (value == null || string.IsNullOrWhiteSpace(value.Value))
                    return;

                _QueueModel.QueueName = value.Value;

                // The watch starts only when it can succeed. Otherwise only the name is recorded,
                // and StartWatches picks it up when the connection comes back or hibernation ends.
                if (_Initialized && _Session.ConnectionState == ConnectionState.Up && !IsHibernated)
                {
                    SetWaitCursor();
                    _QueueModel.StartQueueWatch(ResetCursor);
                    // Only a started watch is marked active, so StartWatches still starts the
                    // recorded name when the connection comes back or hibernation ends.
                    _isWatching = true;
                }

                _QueueStatisticsUpdateTimer.Start();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating view should sort by activity
        /// </summary>
        public bool SortByActivity
        {
            get { return _SortByActivity; }
            set
            {
                if (value == _SortByActivity) return;
                _SortByActivity = value;
                _SortRequired = true;

                if (value)
                {
                    QueueNamesComparer = new QueueInteractionCountComparer();
                }
                else
                {
                    QueueNamesComparer = new QueueInteractionNameComparer();
                }

                // Persist the sort setting
                PersistenceModel.SortByActivity = value;
                OnPropertyChanged("SortByActivity");
            }
        }
        private bool _SortByActivity;

        public IEnumerable<ContextMenuCommand> QueueListContextMenuCommands
        {
            get { return _QueueListContextMenuCommands; }
        }

        /// <summary>
        /// On queue names collection, used to sort statistic list
        /// </summary>
        public IComparer QueueNamesComparer
        {
            get { return _QueueNamesComparer; }
            set
            {
                if (value == _QueueNamesComparer)
                    return;
                _QueueNamesComparer = value;
                OnPropertyChanged("QueueNamesComparer");
            }
        }

        /// <summary>
        /// Counter used to trigger sorting the View, when it changes
        /// </summary>
        public int SortTrigger
        {
            get { return _SortTrigger; }
            set
            {
                if (value == _SortTrigger)
                    return;
                _SortTrigger = value;
                OnPropertyChanged("SortTrigger");
            }
        }

        /// <summary>
        /// Gets or sets the selected queue name watched statistic
        /// </summary>
        public WatchedStatistic SelectedQueueNameWatchedStatistic
        {
            get { return _SelectedQueueNameWatchedStatistic; }
            set
            {
                if (value == _SelectedQueueNameWatchedStatistic)
                    return;

                _SelectedQueueNameWatchedStatistic = value;

                if (value != null)
                {
                    // The selected name is the queue-name parameter of the watched statistic.
                    // FirstOrDefault gives null when it has none, and the setter then ignores it.
                    SelectedQueueName = value.Statistic.StatisticParameters.FirstOrDefault(statParam => statParam.ParameterType == QueueName);
                }
                else
                {
                    // Clearing the selection writes the field directly and skips the setter, so no
                    // watch change is started for a null queue.
                    _SelectedQueueName = null;
                }

                OnPropertyChanged("SelectedQueueNameWatchedStatistic");
            }
        }

        /// <summary>
        /// The queue names statistic, used to get display strings
        /// </summary>
        public ObservableCollectionEx<WatchedStatistic> QueueNamesStatistics
        {
            get { return _statisticsCollection; }
        }

        /// <summary>
        /// The tooltip to show when hovering over the tab
        /// </summary>
        public string TooltipOnTab
        {
            get
            {
                if (SelectedQueueName == null || _QueueTypeParameter == null || string.IsNullOrEmpty(_QueueTypeParameter.SelectedQueueTypeToString))
                    return Resources.QueuesViewTooltip;

                try
                {
                    return string.Format(Resources.QueuesViewTooltipFormat, _QueueTypeParameter.SelectedQueueTypeToString, SelectedQueueName);
                }
                catch
                {
                    return Resources.QueuesViewTooltip;
                }
            }
        }

        /// <summary>
        /// The inital queue list width
        /// </summary>
        public double InitialQueueListWidth
        {
            get { return _InitialQueueListWidth; }
            set
            {
                if (value == _InitialQueueListWidth)
                    return;
                _InitialQueueListWidth = value;
                OnPropertyChanged("InitialQueueListWidth");
            }
        }


        public ActualWidthBinder QueueListWidthBinder
        {
            get { return _QueueListWidthBinder; }
        }


        /// <summary>
        /// Handles when the queue type is changed
        /// </summary>
        private void QueueTypeChanged(object sender, StatisticParameterChangedArgs e)
        {
            var queueType = e.ChangedValue as QueueTypeParameterValue;

            if (queueType == null)
                return;
            
            // Store the previous queue type column state (if any)
            StoreQueueColumns(_QueueModel.QueueType, _QueueModel.GetVisibleColumnsForPersistence());

            // Stop the main thread from dispatching events while the queue names are being re-aquired
            using(new WaitCursorContainer(this))
            using (TraceTopics.SystemModule.scope("Queue type changed to {}", queueType.ParameterValue))
            {
                // Store the previous interaction type, based on this queue type
                if (_QueueModel.QueueType != QueueType.None && _InteractionTypeParameter.SelectedParameterValue != null)
                {
                    _InteractionTypeMap[_QueueModel.QueueType] = _InteractionTypeParameter.SelectedParameterValue.Value;
                }

                // This is done inside the lock. Otherwise, when a queue type is restored
                // immediately after initialization, queue names are loaded for both
                // queue types. There is no context available to know which names awre for
                // which queue types.

                lock (_StartWatchingQueueCountLock)
                {
                    // Old counts are stopped and cleared before the type changes. New names are
                    // then loaded through QueueNamesLoaded and rebuild the list.
                    StopWatchingQueueCountStatistics();
                }

                // Update the model
                _QueueModel.QueueType = queueType.Type;

                // Update our persistence model
                PersistenceModel.ParameterValues = new IStatisticParameterValue[] { _QueueTypeParameter.SelectedParameterValue, _InteractionTypeParameter.SelectedParameterValue };

                // Have to update the interaction types first. Will mess up the interaction type if we do
                // not.
                _InteractionTypeParameter.SetQueueType(queueType.Type);

                // find the interaction type
                string interactionType;

                // Check if the map contains this interaction type (associated with this queue type).
                // use the first one as a default.
                if (!_InteractionTypeMap.TryGetValue(queueType.Type, out interactionType))
                {
                    // If no interaction type has been saved for this queue type, the first value
                    // is used. This assumes SetQueueType left at least one value.
                    interactionType = _InteractionTypeParameter.ParameterValues[0].Value;
                }

                // Matching here uses ordinal equality. If no value matches, the current selection
                // is left as it is.
                var type = _InteractionTypeParameter.ParameterValues.FirstOrDefault(param => param.Value == interactionType);

                if (type != null)
                {
                    _InteractionTypeParameter.SelectedParameterValue = type;
                }

                // Propagate the queue type to our columns
                SetQueueTypeColumns(queueType.Type);
            }
        }

        /// <summary>
        /// Sets the column configurations for this view
        /// </summary>
        private void SetQueueTypeColumns(QueueType queueType)
        {
            List<PersistedQueueColumn> columns;
            if (_QueueColumnMap.TryGetValue(queueType, out columns))
            {
                _QueueModel.SetPersistedQueueColumns(columns);
            }
        }

        /// <summary>
        /// Sets the queue names comparer after updating the list of queue names.
        ///
        /// Watches the first interaction count statistic.
        ///
        /// Sets the active panel to data, so that the view is usable
        /// </summary>
        private void QueueNamesLoaded(object sender, EventArgs e)
        {
            using (TraceTopics.SystemModule.scope())
            {
                var queues = QueueTypeParameter.QueueNames.ToList();
                using (TraceTopics.SystemModule.scope("Queue names loaded handler"))
                {
                    // Get the thread lock
                    lock (_ThreadAbortLock)
                    {
                        // Stop the update thread
                        StopLoadingQueueNames();

                        // The flag is reset only after StopLoadingQueueNames has joined or timed
                        // out on the previous thread. The previous thread may still be running if
                        // Join timed out, and it will then see the reset flag too.
                        _ThreadAbortFlag = false;

                        // Start the thread to update the interaction count
                        var thread = new Thread(() =>
                        {
                            UpdateQueueNames(queues);
                            ResetCursor();
                        });
                        thread.Start();

                        _QueueNamesLoadedThread = thread;
                    }
                }
            }
        }

        /// <summary>
        /// Given a list of statistic parameter queue names, create the queue name statistics, assign
        /// parameters and retrieve statistic display strings.
        ///
        /// If the list of queue names was updated, we need to reassociate the current queue name selection
        /// since the entire view will be rebuilt based on the new entries.
        /// </summary>
        private void UpdateQueueNames(ICollection<IStatisticParameterValue> queues)
        {
            using (TraceTopics.SystemModule.scope())
            {
                // Update the queue to the list of names
                if (!_Initialized)
                    return;

                IStatisticParameterValue queueName = null;
                WatchedStatistic selectedQueueNameWatchedStatistic = null;
                // The map and parameter are copied to locals because this runs on a worker thread,
                // while Hydrate and Dispose can replace or clear these fields.
                var queueMapLocal = _QueueMap;
                var queueTypeParameter = _QueueTypeParameter;
                if (queueMapLocal != null && queueTypeParameter != null)
                {
                    queueMapLocal.TryGetValue(queueTypeParameter.SelectedQueueType, out queueName);
                }

                // Make sure the queue name is still valid
                if (queueName == null || queues != null && !queues.Any(param => queueName.Value.Equals(param.Value, StringComparison.InvariantCultureIgnoreCase)))
                {
                    queueName = queues.ElementAtOrDefault(0);
                }

                var queueStatisticTemplate = GetQueueStatisticTemplate();
                if (queueStatisticTemplate != null)
                {
                    // If something is wrong with the statistic, then stop
                    if (queueStatisticTemplate.StatisticDefinition == null)
                    {
                        // The message box call takes the same lock as the start and stop of the
                        // count statistics, so it never interleaves with a watcher restart.
                        lock(_StartWatchingQueueCountLock)
                        {
                            MainThreadDispatcher.Execute(() => 
                                CafeMessageBox.Show(
                                    Resources.QueuesViewCouldNotObtainStatisticDefinitionText,
                                    Resources.QueuesViewCouldNotObtainStatisticDefinitionCaption,
                                    CafeMessageBoxButtonGroup.OK,
                                    CafeMessageBoxIcon.Error));
                        }
                        return;
                    }

                    // Lock...stop watching for updates
                    lock (_StartWatchingQueueCountLock)
                    {
                        StopWatchingQueueCountStatistics();

                        queueStatisticTemplate.AssignStatisticParameter(_QueueTypeParameter.SelectedParameterValue);
                        TraceTopics.SystemModule.verbose("Assigned statistic parameter for queue type parameter.");

                        // Convert the queue names to statistics
                        foreach (var queue in queues)
                        {
                            // StopLoadingQueueNames sets this flag from another thread to end the
                            // loop early. After it is set, only the statistics added so far are
                            // queued, and they are cleared straight after.
                            if (_ThreadAbortFlag)
                                break;

                            IStatisticDisplayString2 stringProvider;
                            // For user queues, we will use the display string provided in the list.
                            if (_QueueTypeParameter.SelectedQueueType == QueueType.User)
                            {
                                stringProvider = new StatisticParameterExplicitDisplayString(queue.DisplayString);
                            }
                            else
                            {
                                stringProvider = new StatisticParameterOnlyDisplayString(QueueName);
                            }
                            
                            // The display string provider is set on the shared template before
                            // each copy is made, so every copied statistic carries the provider
                            // for its own queue.
                            queueStatisticTemplate.StatisticDisplayStringProvider = stringProvider;
                            var copyTemplate = new Statistic(queueStatisticTemplate);
                            copyTemplate.AssignStatisticParameter(queue);
                            TraceTopics.SystemModule.verbose("Assigned statistic parameter for {}.", queue.Value);

                            var copyWatchedStatistic = new WatchedStatistic(copyTemplate);
                            AddEntry(copyWatchedStatistic);

                            // queueName is null only when queues is empty, and in that case this
                            // loop body never runs.
                            if (queue.Value.Equals(queueName.Value, StringComparison.InvariantCultureIgnoreCase))
                                selectedQueueNameWatchedStatistic = copyWatchedStatistic;
                        }
                    }
                    // The abort flag is read once, so that the clear and the decision to skip the
                    // selection continuation agree. An aborted load leaves an empty list and keeps
                    // the current selection.
                    var clearEntries = _ThreadAbortFlag;
                    if (clearEntries)
                        ClearEntries();

                    var task = UpdateStatisticsAsync();

                    if (!clearEntries)
                    {
                        // The selection and the width are applied on the UI thread only after the
                        // new list has been published. This way the selected statistic is already
                        // part of the bound collection.
                        task.ContinueWith(t =>
                        {
                            AssignSelectedQueueNameWatchedStatistic(selectedQueueNameWatchedStatistic);

                            // Assign the initial queue list width - we know this statistic will exist at this point
                            SetMinimumQueueNameListWidth(queues);
                        },
                        CancellationToken.None,
                        TaskContinuationOptions.NotOnFaulted,
                        _uiScheduler).
                        ContinueWith(HandleTaskException, TaskContinuationOptions.OnlyOnFaulted);
                    }
                }
            }
        }

        /// <summary>
        /// Called when the watcher updates the statistics
        /// </summary>
        private void OnWatchedStatisticsUpdated(object sender, EventArgs e)
        {
            // Start watching the queue count statistics on a seperate thread, so that we do not
            // lock the UI.
            Task.Factory.StartNew(() =>
            {
                // Starting the watch takes the same lock that UpdateQueueNames and
                // QueueTypeChanged hold while stopping and rebuilding, so a start cannot run in
                // the middle of a rebuild.
                lock (_StartWatchingQueueCountLock)
                {
                    StartWatchingQueueCountStatistics();
                }
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(HandleTaskException, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Stops the updater thread
        /// </summary>
        private void StopLoadingQueueNames()
        {
            if (_QueueNamesLoadedThread != null && _QueueNamesLoadedThread.IsAlive)
            {
                using (TraceTopics.SystemModule.scope("Stop a running UpdateQueueNameThread"))
                {
                    // Tell the thread to stop
                    _ThreadAbortFlag = true;

                    // The wait is bounded at 500 ms, so a thread that is stuck only produces a
                    // trace note instead of blocking the caller, which may be the UI thread.
                    if (!_QueueNamesLoadedThread.Join(500))
                        TraceTopics.SystemModule.note("UpdateQueueNameThread did not terminate with Join");
                }
            }
            // The cursor is reset even when no thread was running, so a wait cursor set by
            // QueueNamesLoading never stays on.
            ResetCursor();
        }

        /// <summary>
        /// Computes the size of the longest queue name, and assigns a width.
        ///
        /// If the column configurations were hydrated, then the original width
        /// is taken and not updated. This is to support maintaining a user-resized
        /// difference, overriding that which is computed by this function.
        /// </summary>
        /// <param name="queueNames">The queue names for which to compute the sizes of</param>
        private void SetMinimumQueueNameListWidth(IEnumerable<IStatisticParameterValue> queueNames)
        {
            // A width saved by the user takes precedence over the computed one.
            if (_PersistenceModel != null && _PersistenceModel.QueueListWidth > 0)
            {
                InitialQueueListWidth = _PersistenceModel.QueueListWidth;
                return;
            }

            var control = new Control();

            double maxWidth = 0;
            foreach (var queue in queueNames)
            {
                // " (000)" reserves room for a three-digit count shown beside each name. The
                // longest name plus 55 then gives the list width. For example, text 140 wide gives
                // 195.
                var textToMeasure = queue.DisplayString + " (000)";

                var text = new FormattedText(textToMeasure,
                  CultureInfo.CurrentCulture,
                  FlowDirection.LeftToRight,
                  new Typeface(control.FontFamily, FontStyles.Normal, FontWeights.SemiBold, FontStretches.Medium),
                  control.FontSize,
                  Brushes.Black);

                maxWidth = Math.Max(maxWidth, text.Width);
            }

            if (_PersistenceModel != null && _PersistenceModel.QueueListWidth > 0)
            {
                InitialQueueListWidth = _PersistenceModel.QueueListWidth;
                return;
            }

            InitialQueueListWidth = maxWidth + 55;
        }

        /// <summary>
        /// Initalize the watcher, and begin requesting queue names
        /// </summary>
        private void StartWatchingQueueCountStatistics()
        {
            // A new behavior and buffer are created on each start.
            // StopWatchingQueueCountStatistics disposes the previous pair and sets it to null, and
            // QueueStatisticsUpdate treats a null buffer as "not watching".
            _QueueStatisticUpdateBehavior = new ManualStatisticUpdateBehavior(_statisticsWatcher);
            _QueueStatisticUpdateBuffer = new StatisticUpdateBuffer(_statisticsWatcher, _QueueStatisticUpdateBehavior);
            IoCStatistic.Resolve<StatisticWatcherService>().StartWatchingStatistics(_QueueStatisticUpdateBuffer);
            _QueueStatisticsUpdateTimer.Start();
            _statisticsWatcher.StartWatching();
        }

        /// <summary>
        /// Stops watching the queue count statistic, and requesting queue names
        /// </summary>
        private void StopWatchingQueueCountStatistics()
        {
            _QueueStatisticsUpdateTimer.Stop();
            _statisticsWatcher.StopWatching();
            ClearEntries();

            // The buffer is null when watching never started or was already stopped. The timer,
            // the watcher and the entry queue are still reset above in that case.
            if (_QueueStatisticUpdateBuffer == null)
                return;

            IoCStatistic.Resolve<StatisticWatcherService>().StopWatchingStatistics(_QueueStatisticUpdateBuffer);
            _QueueStatisticUpdateBuffer.Dispose();
            _QueueStatisticUpdateBuffer = null;
            _QueueStatisticUpdateBehavior = null;
        }

        /// <summary>
        /// Sets the selected queue name watched statistic on the data-bound, main UI thread
        /// </summary>
        private void AssignSelectedQueueNameWatchedStatistic(WatchedStatistic selectedQueueNameWatchedStatistic)
        {
            SelectedQueueNameWatchedStatistic = selectedQueueNameWatchedStatistic;
        }

        /// <summary>
        /// Gets the queue interaction count statistic
        /// </summary>
        private Statistic GetQueueStatisticTemplate()
        {
            if (_Session.ConnectionState != ConnectionState.Up || !Initializer.InitializerState.StatisticCatalogReady)
            {
                return null;
            }

            var statisticKeyResolver = IoCStatistic.Resolve<StatisticKeyResolver>();
            return statisticKeyResolver.ResolveStatistic("PELMEDEX.Queue:InteractionCount");
        }

        /// <summary>
        /// Exposure of the queue control view model
        /// </summary>
        public QueueControlViewModel QueueViewModel
        {
            get { return _QueueModel; }
        }

        /// <summary>
        /// Updates the queue control with a new interaction type
        /// </summary>
        private void InteractionTypeChanged(object sender, StatisticParameterChangedArgs e)
        {
            if (_QueueModel != null)
            {
                _QueueModel.InteractionType = e.ChangedValue.Value;
                PersistenceModel.ParameterValues = new IStatisticParameterValue[] { _QueueTypeParameter.SelectedParameterValue, _InteractionTypeParameter.SelectedParameterValue };
            }
        }

        /// <summary>
        /// Stores the column configuration for a particular queue type
        /// </summary>
        private void StoreQueueColumns(QueueType type, IEnumerable<PersistedQueueColumn> columns)
        {
            // Layouts with fewer than two columns are not stored, so an empty or partial layout
            // reported while watching shuts down does not overwrite a good one.
            if (columns != null && columns.Count() >= 2)
                _QueueColumnMap[type] = new List<PersistedQueueColumn>(columns);
        }

        /// <summary>
        /// Retrieves the column configuration for a particular queue type
        /// </summary>
        private List<PersistedQueueColumn> RetrieveColumns(QueueType type)
        {
            List<PersistedQueueColumn> retVal;
            _QueueColumnMap.TryGetValue(type, out retVal);
            return retVal;
        }

        #region persistence

        /// <summary>
        /// Gets the persistence model to save
        /// </summary>
        public void GetPersistenceData(List<SerializedType> serializedData)
        {
            // Nothing is saved until a queue type has been applied. This prevents a
            // half-initialized layout from overwriting saved data.
            if (!_Initialized || _QueueModel.QueueType == QueueType.None)
                return;

            StoreQueueColumns(_QueueModel.QueueType, _QueueModel.GetVisibleColumnsForPersistence());
            
            PersistenceModel.ParameterValues = new IStatisticParameterValue[] { _QueueTypeParameter.SelectedParameterValue, _InteractionTypeParameter.SelectedParameterValue };
            PersistenceModel.QueueMap = _QueueMap;
            PersistenceModel.QueueColumnMap = _QueueColumnMap;
            // The saved width is the list's actual width, so a width the user resized is restored
            // through SetMinimumQueueNameListWidth.
            PersistenceModel.QueueListWidth = _QueueListWidthBinder.GetActualWidth();
            PersistenceModel.PersistedDataValid = true;
            serializedData.Add(SerializerMap.SerializeType(_PersistenceModel));
        }

        /// <summary>
        /// Uses the persistence model after it is saved
        /// </summary>
        public IHydrationResult Hydrate(List<SerializedType> serializedData)
        {
            if (_AbortFlag)
                return new HydrationVerifying(){ Result = HydrationVerifying.HydrationVerificationResult.Remove };

            using (TraceTopics.SystemModule.scope("Hydrating this view with persisted data"))
            {
                if (serializedData != null)
                {
                    try
                    {
                        PersistenceModel = SerializerMap.DeserializeType<Queues_PersistenceModel>(serializedData);
                        // The maps are taken from the persisted model, so initialization can
                        // restore the saved queue and columns for each type.
                        _QueueMap = PersistenceModel.QueueMap;
                        _QueueColumnMap = PersistenceModel.QueueColumnMap;
                        PersistenceModel.PersistedDataValid = true;
                        return new HydrationSuccess();
                    }
                    catch (ArgumentException ex)
                    {
                        TraceTopics.SystemModule.exception(ex);
                    }
                }

                TraceTopics.SystemModule.warning("Serialized data was either null, or did not contain a persistence model for this view");
                return new HydrationFailure();
            }
        }

        #endregion

        /// <summary>
        /// Configures initial queue listings, and loads persisted values
        /// </summary>
        public void InitializeViewModel(Session session)
        {
            using (TraceTopics.SystemModule.scope())
            {
                try
                {
                    Guard.ArgumentNotNull(session, "session");
            
                    // Shared
                    _Session = session;
                    _Session.ConnectionStateChanged += SessionConnectionStateChanged;

                    QueueTypeParameter = new QueueTypeParameter(
                                                session, 
                                                ComponentContainerLocator.RootComponentContainer.Resolve<IUserPermissions>(),
                                                new QueueNamesAccessAttributes(QueueAccessPermission.None),
                                                ComponentContainerLocator.RootComponentContainer.Resolve<IUserAccessListPermissions>());
                    QueueTypeParameter.SelectedStatisticParameterChanged += QueueTypeChanged;

                    InteractionTypeParameter = new InteractionTypeParameter();
            
                    // Persistence
                    IStatisticParameterValue savedQueueType = null;
                    IStatisticParameterValue savedQueueName = null;
                    IStatisticParameterValue savedInteractionType = null;
                    var actingQueue = QueueType.None;

                    // Saved values are applied only when Hydrate succeeded. Otherwise the list
                    // width stays NaN, so it can be computed from the names.
                    if (PersistenceModel.PersistedDataValid)
                    {
                        // For assignment when the type is valid
                        savedQueueType =
                            PersistenceModel.ParameterValues.FirstOrDefault(pv => pv != null && pv.ParameterType == QueueTypeParameter.QueueTypeId);

                        if (savedQueueType != null)
                        {
                            actingQueue = QueueTypeParameterValue.TypeFromParameterValue(savedQueueType);
                            _QueueMap.TryGetValue(actingQueue, out savedQueueName);
                            SetQueueTypeColumns(actingQueue);
                        }   
            
                        var savedInteractionParam = PersistenceModel.ParameterValues.FirstOrDefault(pv => pv != null && pv.ParameterType == InteractionTypeParameter.ParameterTypeId);
                        if (savedInteractionParam != null)
                        {
                            // The interaction value is matched against this parameter's own
                            // values, so the selected value comes from the parameter's list.
                            savedInteractionType = InteractionTypeParameter.ParameterValues.FirstOrDefault(pv => pv.ParameterValue.Value == savedInteractionParam.Value);
                        }

                        InitialQueueListWidth = PersistenceModel.QueueListWidth;
                        SortByActivity = PersistenceModel.SortByActivity;
                    }
                    else
                    {
                        InitialQueueListWidth = double.NaN;
                    }

                    _QueueModel.ColumnConfigurationsWatcher.WatchChanged += ColumnConfigurationsWatcherWatchChanged;

                    try
                    {
                        _QueueModel.StartWatching();
                    }
                    catch (InvalidOperationException ex)
                    {
                        // Provider has stopped.
                        TraceTopics.SystemModule.exception(ex);
                    }

                    // assign default parameters
                    if (savedQueueType == null && QueueTypeParameter.ParameterValues != null && QueueTypeParameter.ParameterValues.Count > 0)
                        savedQueueType = QueueTypeParameter.ParameterValues[0];

                    if (savedInteractionType == null && InteractionTypeParameter.ParameterValues.Count > 0)
                        savedInteractionType = InteractionTypeParameter.ParameterValues[0];

                    HeaderParameters = new ObservableCollection<IStatisticParameter>
                                        {
                                            QueueTypeParameter,
                                            InteractionTypeParameter
                                        };

                    QueueListView.QueueListViewControlBinder = _QueueModel.QueueListViewControl;
                    QueueListView.InteractionContextMenuOpeningEvent = _QueueModel.InteractionContextMenuEventHandler;
                    QueueListView.ColumnHeaderContextMenuOpeningEvent = _QueueModel.ColumnHeaderContextMenuEventHandler;
                    QueueListView.IsDragSource = false;

                    // _Initialized is set before the selections below. Those selections trigger
                    // QueueTypeChanged and the loading of names, and UpdateQueueNames ignores any
                    // load that comes while it is false.
                    _Initialized = true;

                    TraceTopics.SystemModule.note("Assigning queueType: {}",
                                                  savedQueueType == null
                                                  ? "No queue type available"
                                                  : savedQueueType.DisplayString);

                    if (savedQueueName != null && !string.IsNullOrWhiteSpace(savedQueueName.Value) && actingQueue != QueueType.None)
                    {
                        TraceTopics.SystemModule.note("Assigning queueName: {}", savedQueueName.DisplayString);
                        _QueueMap[actingQueue] = savedQueueName;
                    }

                    // The queue type is assigned last. This fires QueueTypeChanged with the maps
                    // and columns already restored above.
                    QueueTypeParameter.SelectedParameterValue = savedQueueType;
                    InteractionTypeParameter.SelectedParameterValue = savedInteractionType;
                }
                catch (SessionDisconnectedException ex)
                {
                    // On disconnection, the handlers attached so far are detached and the view
                    // stays uninitialized.
                    if (_Session != null)
                        _Session.ConnectionStateChanged -= SessionConnectionStateChanged;
                    if (QueueTypeParameter != null)
                        QueueTypeParameter.SelectedStatisticParameterChanged -= QueueTypeChanged;
                    if (_QueueModel != null && _QueueModel.ColumnConfigurationsWatcher != null)
                        _QueueModel.ColumnConfigurationsWatcher.WatchChanged -= ColumnConfigurationsWatcherWatchChanged;
                    _Initialized = false;
                    TraceTopics.SystemModule.exception(ex);
                }
            }
        }

        private void SessionConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            using (TraceTopics.SystemModule.scope())
            {
                TraceTopics.SystemModule.warning("Session State: {}", e.State);

                if (e.State == ConnectionState.Down)
                {
                    StopWatches();
                }
                else if (e.State == ConnectionState.Up && !IsHibernated)
                {
                    // Watches are restarted on a pool thread, because StartWatches blocks on
                    // _watchLock and loads names synchronously.
                    Task.Factory.StartNew(StartWatches, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                }
            }
        }

        #region IPlugInViewModel

        /// <summary>
        /// Returns true since we always have a default view
        /// </summary>
        public bool OpenNewViewWizard()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether the QueueStatisticView is hibernated. When hiberated, this View
        /// will be inresponsive.
        /// It "should" conserve swap space and power as well.
        /// </summary>
        public bool IsHibernated
        {
            get { return _IsHibernated; }
            set
            {
                using (TraceTopics.SystemModule.scope())
                {
                    if (value == _IsHibernated)
                        return;

                    _IsHibernated = value;

                    if (value)
                    {
                        StopWatches();
                    }
                    else if (_Session != null && _Session.ConnectionState == ConnectionState.Up)
                    {
                        Task.Factory.StartNew(StartWatches, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                    }
                }
            }
        }

        /// <summary>
        /// Starts watching queue types and queue statistics
        /// </summary>
        private void StartWatches()
        {
            lock (_watchLock)
            {
                using (TraceTopics.SystemModule.scope())
                {
                    // _isWatching makes repeated starts harmless. The finally sets it even after a
                    // disconnection, so a later StopWatches still cleans up.
                    if (_isWatching)
                        return;

                    try
                    {
                        SetWaitCursor();
                        _QueueModel.StartQueueWatch(ResetCursor);

                        UpdateQueueNames(QueueTypeParameter.QueueNames.ToList());
                    }
                    catch (SessionDisconnectedException ex)
                    {
                        TraceTopics.SystemModule.exception(ex);
                    }
                    finally
                    {
                        _isWatching = true;
                    }
                }
            }
        }

        private bool _isWatching;

        /// <summary>
        /// Stops watching queue types and queue statistics
        /// </summary>
        private void StopWatches()
        {
            lock (_watchLock)
            {
                using (TraceTopics.SystemModule.scope())
                {
                    if (!_isWatching)
                        return;

                    try
                    {
                        // The name loader is stopped first, so it cannot queue new statistics
                        // after the count statistics have been stopped and cleared.
                        StopLoadingQueueNames();
                        _QueueModel.StopQueueWatch();
                        StopWatchingQueueCountStatistics();
                    }
                    finally
                    {
                        _isWatching = false;
                    }
                }
            }
        }

        /// <summary>
        /// Create the commands once
        /// </summary>
        private void CreateCommands()
        {
            // The commands are built only once, so a second call cannot duplicate menu entries.
            if (_QueueListContextMenuCommands.Count > 0)
                return;

            _QueueListContextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(
                                                                    OpenEditAlertsDialog, CanOpenEditAlertsDialog,
                                                                    ViewAlerts,
                                                                    Resources.ViewAlerts,
                                                                    Alert.BitmapSource16,
                                                                    Resources.ViewAlertsTooltip
                                                                 )));

            _QueueListContextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(
                                                                        OpenEditAlertsDialog, CanOpenEditAlertsDialog,
                                                                        IsVisible,
                                                                        Resources.EditAlerts,
                                                                        Alert.BitmapSource16,
                                                                        Resources.EditAlertsTooltip
                                                                     )));


            // This entry only shows the agent picture. Its command can never execute, and it is
            // shown only when a picture exists.
            _QueueListContextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(param => { }, o => false,
                () => (GetAgentPicture() != null) ? Visibility.Visible : Visibility.Collapsed,
                Resources.AgentPictureNotAvailable), o => GetAgentPicture()));

            _QueueListContextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(OpenUserLocationDialog, o => true,
                () => (GetAgentLocation() != null) ? Visibility.Visible : Visibility.Collapsed,
                Resources.OfficeLocation)));

            _ListenToQueueCommand = new SupervisorToggleCommand(ListenToQueue, CanListenToQueue, Resources.ListenToQueueCommand, Listen.BitmapSource16);
            _QueueListContextMenuCommands.Add(new ContextMenuCommand(_ListenToQueueCommand));
        }

        private IImageContainer GetAgentPicture()
        {
            var pictureService = ComponentContainerLocator.RootComponentContainer.Resolve<IUserPictureService>();
            if (null != SelectedQueueName && null != SelectedQueueName.Value)
                return pictureService.GetUserPicture(SelectedQueueName.Value, pictureService.GetDefaultUserPictureSize());
            return null;
        }

        private IImageContainer GetAgentLocation()
        {
            var pictureService = ComponentContainerLocator.RootComponentContainer.Resolve<IUserPictureService>();
            if (null != SelectedQueueName && null != SelectedQueueName.Value)
                return pictureService.GetLocationPicture(SelectedQueueName.Value, pictureService.GetDefaultLocationPictureSize());
            return null;
        }

        /// <summary>
        /// View Alerts is shown only to users who cannot program alerts. Edit Alerts, below, is
        /// shown only to users who can.
        /// </summary>
        private static Visibility ViewAlerts()
        {
            if (!ComponentContainerLocator.RootComponentContainer.Resolve<IAlertPermissions>().AllowAlertProgramming)
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        private static Visibility IsVisible()
        {
            if (!ComponentContainerLocator.RootComponentContainer.Resolve<IAlertPermissions>().AllowAlertProgramming)
                return Visibility.Collapsed;

            return Visibility.Visible;
        }

        private void OpenUserLocationDialog(object obj)
        {
            var image = GetAgentLocation();
            if (null == image)
                return;
            var imageDialog = new ImageDialog(image)
            {
                Title = string.Format(Resources.OfficeLocationTitle, SelectedQueueName.DisplayString)
            };

            ComponentContainerLocator.RootComponentContainer.Resolve<IStatisticsDialogService>().ShowModalDialog(imageDialog);
        }

        private void ListenToQueue(object obj)
        {
            // A toggle only takes effect for the statistic that is currently selected. It stops
            // listening when this queue is already being listened to and starts otherwise.
            if (ReferenceEquals(_SelectedQueueNameWatchedStatistic, obj) && null != _SelectedQueueNameWatchedStatistic)
            {
                QueueId queueId = new QueueId(_QueueModel.QueueType, _QueueModel.QueueName);
                if (_ListenToQueueService.IsListening && _ListenToQueueService.Queue.Equals(queueId))
                {
                    _ListenToQueueService.StopListenToQueue();
                }
                else
                {
                    _ListenToQueueService.StartListenToQueue(queueId);
                }
            }
        }

        private bool CanListenToQueue(object arg)
        {
            // The checked state is refreshed on every can-execute query, so the toggle reflects
            // listening started from elsewhere.
            _ListenToQueueCommand.IsChecked = _ListenToQueueService != null &&
                                                _ListenToQueueService.IsListening &&
                                                (_ListenToQueueService.Queue.QueueName == _QueueModel.QueueName);

            var stat = arg as WatchedStatistic;
            return null != stat && null != _ListenToQueueService &&
                   (_ListenToQueueService.CanListenToQueues && _ListenToQueueService.CanListenToQueue(new QueueId(_QueueModel.QueueType, _QueueModel.QueueName)));
        }

        /// <summary>
        /// Opens the edit alerts dialog
        /// </summary>
        /// <param name="obj"></param>
        private void OpenEditAlertsDialog(object obj)
        {
            Statistic stat = null;
            var wStat = obj as WatchedStatistic;
            if (wStat != null)
                stat = wStat.Statistic;

            // if we launch an edit alert from the queue view, then
            // we cannot specify which queue name to attach to the dialog.

            var editAlerts = ServicesManager.Get<IEditAlerts2>();
            if (editAlerts != null)
                editAlerts.EditAlerts(QueueStatisticsGroup, stat);
        }

        /// <summary>
        /// If the value is a watched statistic, return true
        /// </summary>
        private bool CanOpenEditAlertsDialog(object arg)
        {
            return arg is WatchedStatistic;
        }

        #region Handlers

        /// <summary>
        /// After we have finished watching, remove the handler, otherwise it will input empty values
        /// </summary>
        private void ColumnConfigurationsWatcherWatchChanged(object sender, WatchChangeEventArgs e)
        {
            // Wire up when its ready
            if(e.State==WatchManagerState.Watching)
            _QueueModel.ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns.QueueControlColumnsCollectionChanged += VisibleColumnsQueueControlColumnsCollectionChanged;

            // Watch for state change to Stopped
            if (e.State == WatchManagerState.Stopped)
            {
                _QueueModel.ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns.QueueControlColumnsCollectionChanged -= VisibleColumnsQueueControlColumnsCollectionChanged;
                _QueueModel.ColumnConfigurationsWatcher.WatchChanged -= ColumnConfigurationsWatcherWatchChanged;
            }

        }

        /// <summary>
        /// Handles the change in visible columns.
        /// </summary>
        private void VisibleColumnsQueueControlColumnsCollectionChanged(object sender, ObservableQueueControlColumnsCollectionChangedEventArgs e)
        {
            StoreQueueColumns(_QueueModel.QueueType, _QueueModel.GetVisibleColumnsForPersistence());
        }
        #endregion
        #region general utilities

        /// <summary>
        /// Creates the statistic group from the interaction count
        /// </summary>
        private StatisticGroup QueueStatisticsGroup
        {
            get { return StatisticGroupFactory.CreateStatisticGroup(MyStatisticGroups.QueueGroup); }
        }

        #endregion
        #region IPropertyChanged

        /// <summary>
        /// The event used to notify the framework of property changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the OnChanged event for the passed property name
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        #region ICursorOwner

        /// <summary>
        /// Sets the cursor on the main UI thread from a non-UI thread
        /// </summary>
        private void SetWaitCursor()
        {
            MainThreadDispatcher.Execute(() =>
                {
                    IsEnabled = false;
                    Cursor = Cursors.Wait;
                });
        }

        /// <summary>
        /// Resets the cursor on the main UI thread from a non-UI thread
        /// </summary>
        private void ResetCursor()
        {
            MainThreadDispatcher.Execute(() =>
                {
                    IsEnabled = true;
                    Cursor = Cursors.Arrow;
                });
        }

        public Cursor Cursor
        {
            get { return _Cursor; }
            set
            {
                _Cursor = value;
                OnPropertyChanged("Cursor");
            }
        }

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                if (value == _IsEnabled)
                    return;
                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Cleans up the resources allocated by this 
        /// </summary>
        public void Dispose()
        {
            // Unsubscribes before anything else, because _QueueModel is set to null further down.
            _QueueModel.IsQueueSuspendedChanged -= OnQueueModelIsQueueSuspendedChanged;

            using (TraceTopics.SystemModule.scope())
            {
                // Unsubscribe from session
                if (_Session != null)
                    _Session.ConnectionStateChanged -= SessionConnectionStateChanged;

                _QueueStatisticsUpdateTimer.Stop();
                _QueueStatisticsUpdateTimer.Tick -= QueueStatisticsUpdate;

                // Stop queue name loading
                StopLoadingQueueNames();

                // Unsubscribe from the hydratable persistence model
                _QueueModel.ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns.QueueControlColumnsCollectionChanged -= VisibleColumnsQueueControlColumnsCollectionChanged;
                _QueueModel.ColumnConfigurationsWatcher.WatchChanged -= ColumnConfigurationsWatcherWatchChanged;

                // Unsubscribe from the queue type parameter
                if (QueueTypeParameter != null)
                {
                    QueueTypeParameter.QueueNamesLoading -= QueueNamesLoading;
                    QueueTypeParameter.QueueNamesLoaded -= QueueNamesLoaded;
                    QueueTypeParameter.SelectedStatisticParameterChanged -= QueueTypeChanged;
                    QueueTypeParameter.Dispose();
                }

                // Dispose of the header parameters
                if (HeaderParameters != null)
                {
                    foreach (var param in HeaderParameters)
                        param.Dispose();
                    HeaderParameters.Clear();
                }

                // Set the members to null or clear :)
                InteractionTypeParameter = null;
                QueueTypeParameter = null;
                _SelectedQueueName = null;

                // Dispose statistic watcher
                StopWatchingQueueCountStatistics();
                _statisticsWatcher.ItemsUpdated -= OnWatchedStatisticsUpdated;
                _statisticsWatcher.Dispose();
                _QueueListContextMenuCommands.ForEach(command => command.Dispose());
                if (_QueueMap != null)
                    _QueueMap.Clear();
                if (_QueueColumnMap != null)
                    _QueueColumnMap.Clear();

                // Dispose the view model
                if (QueueViewModel != null)
                    QueueViewModel.Dispose();

                _QueueModel = null;

                // Set the queue list view to null - this will dispose of it
                QueueListView = null;

                // Nullify the retained model
                PersistenceModel = null;

                // The image provider registered in the constructor is removed, so it no longer
                // holds on to this disposed view.
                StatisticParameterValueImageService.RegisterParameterImage(QueueName, null);
            }
        }
        #endregion

        /// <summary>
        /// Updates the statistics for all of the queue names' watched statistics
        /// </summary>
        private void QueueStatisticsUpdate(object sender, EventArgs e)
        {
            // Read once, as a worker thread may stop the count statistics and null the field.
            var queueStatisticUpdateBehavior = _QueueStatisticUpdateBehavior;
            if (_QueueStatisticUpdateBuffer == null || queueStatisticUpdateBehavior == null)
                return;

            // The timer ticks every second. The buffered updates are applied only here, so the
            // sort is triggered at most once per second.
            bool bufferUpdated = queueStatisticUpdateBehavior.ManualUpdate();

            // An activity sort is re-triggered only when counts actually changed. A name sort is
            // re-triggered only once, after the comparer is switched through _SortRequired.
            if (_SortRequired || (bufferUpdated && _SortByActivity))
            {
                // The view watches this counter, so each increment asks it to re-sort with
                // QueueNamesComparer.
                SortTrigger++;
                _SortRequired = false;
            }
        }

        /// <summary>
        /// Adds an entry that is going to be used to update the grid
        /// </summary>
        private void AddEntry(WatchedStatistic watchedQueueNameWatchedStatistic)
        {
            lock (_statisticEntriesLock)
            {
                _statisticEntries.Enqueue(new Entry(Action.Add, watchedQueueNameWatchedStatistic));
            }
        }

        /// <summary>
        /// Clear
        /// </summary>
        private void ClearEntries()
        {
            lock (_statisticEntriesLock)
            {
                // A clear drops any Adds still waiting and leaves a single Clear marker.
                // EvaluateStatistics then discards everything queued before the last marker.
                _statisticEntries.Clear();
                _statisticEntries.Enqueue(new Entry(Action.Clear, null));
            }
        }

        /// <summary>
        /// Evalutes the statistics while cancelling calculation running for previous clicks of the update
        /// button.
        /// </summary>
        private Task UpdateStatisticsAsync()
        {
            using (TraceTopics.SystemModule.scope())
            {
                // Create a new token
                CancellationToken cancellationToken;
                lock (_statisticsTokenSourceLock)
                {
                    // Cancel the prevous token
                    if (_statisticsTokenSource != null)
                        _statisticsTokenSource.Cancel();

                    _statisticsTokenSource = new CancellationTokenSource();
                    cancellationToken = _statisticsTokenSource.Token;
                }

                // Copy to the list
                var evaluatedTask = Task.Factory.StartNew(EvaluateStatistics, cancellationToken); 
                evaluatedTask.ContinueWith(HandleTaskException, TaskContinuationOptions.OnlyOnFaulted);

                // This continuation runs on the UI scheduler because it changes the bound
                // collection. NotOnFaulted keeps Result from being read on a faulted evaluation,
                // and that fault is already logged by the handler above.
                var updatedTask = evaluatedTask.ContinueWith(UpdateStatistics, cancellationToken,
                                           TaskContinuationOptions.NotOnFaulted, _uiScheduler);
                updatedTask.ContinueWith(HandleTaskException, TaskContinuationOptions.OnlyOnFaulted);

                return updatedTask;
            }
        }

        /// <summary>
        /// Evaluates statistics for non-UI bound purposes on a non-UI thread. Only updates UI-bound entities when completed.
        /// </summary>
        private IList<WatchedStatistic> EvaluateStatistics()
        {
            using (TraceTopics.SystemModule.scope())
            {
                // Copy the entries
                List<Entry> entries;
                lock (_statisticEntriesLock)
                {
                    entries = _statisticEntries.ToList();
                    _statisticEntries.Clear();
                }

                // Find the last clear, and remove everything prior to it
                var lastClear = entries.FindLastIndex(a => a.Action == Action.Clear);

                // If there were clears, then make sure everything before the clear is discarded
                if (lastClear != -1)
                {
                    // RemoveRange(0, lastClear) keeps the last Clear itself at index 0, so the
                    // check below can still tell that the visible list must be replaced. For
                    // example, with [Add, Clear, Add, Add] lastClear is 1, and the list becomes
                    // [Clear, Add, Add].
                    entries.RemoveRange(0, lastClear);
                }

                var firstEntry = entries.FirstOrDefault();
                var clear = firstEntry != null && firstEntry.Action == Action.Clear;

                // With the Clear removed only Add entries remain, so every Statistic below is
                // non-null. The result is always a full replacement list, because UpdateStatistics
                // clears the collection whether or not a Clear was queued.
                if (clear)
                    entries.RemoveAt(0);



                // The result is ordered by display string, so the bound collection starts out in
                // name order before any comparer set through QueueNamesComparer is applied.
                return (entries.Select(e => e.Statistic).OrderBy(s => s.DisplayString)).ToList();
            }
        }

        private void UpdateStatistics(Task<IList<WatchedStatistic>> parentTask)
        {
            using (TraceTopics.SystemModule.scope())
            {
                // Result does not block here, because this continuation only runs after the
                // evaluation has completed without fault.
                var result = parentTask.Result;

                _statisticsCollection.Clear();
                _statisticsCollection.AddRange(result);
            }
        }

        /// <summary>
        /// Called when a task has faulted
        /// </summary>
        private static void HandleTaskException(Task t)
        {
            if (System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();
            TraceTopics.SystemModule.exception(t.Exception);
        }

        /// <summary>
        /// Gets the current queue
        /// </summary>
        public QueueId CurrentQueue
        {
            get
            {
                if (_QueueModel != null && !string.IsNullOrEmpty(_QueueModel.QueueName))
                    return new QueueId(_QueueModel.QueueType, _QueueModel.QueueName);

                return null;
            }
        }

        #region nested types

        /// <summary>
        /// Used to control entries placed in the statistic entries queue
        /// </summary>
        private enum Action
        {
            Add,
            Clear
        }

        /// <summary>
        /// Used to store the staticst
        /// </summary>
        private class Entry
        {
            private readonly Action _action;
            private readonly WatchedStatistic _statistic;

            public Entry(Action action, WatchedStatistic statistic)
            {
                _action = action;
                _statistic = statistic;
            }

            public Action Action
            {
                get { return _action; }
            }

            public WatchedStatistic Statistic
            {
                get { return _statistic; }
            }
        }

        #endregion
    }
}

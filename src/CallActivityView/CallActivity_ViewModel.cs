/*
 * Drives the call-activity view: the user picks a line or station queue type, the interactions of
 * that type's queues are watched in a QueueListView, and the chosen type and visible columns are
 * saved and restored through CallActivity_PersistenceModel. Hydrate can replace the persistence
 * model, and InitializeViewModel then builds the queue type parameter, defaults a missing saved
 * type to the first available value, wires the list view to the Queue_Model and starts the column
 * watch. When the column watcher reports Watching, the saved columns are applied and the saved
 * type is selected. Loaded queue names start a background thread that watches the queues. The wait
 * cursor and IsEnabled mark loading and are restored by the watch callback or when the loader is
 * stopped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PELMEDEX.Client.Common.Security;
using PELMEDEX.Components;
using PELMEDEX.IceLib;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.Queues.UI.QueueControl;
using PELMEDEX.Queues.UI.QueueControl.UserPermissions;
using PELMEDEX.Queues.UI.QueueControlColumns;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.Helpers;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Queues;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Supervisor.SystemStats.Module.QueuesView;

namespace PELMEDEX.Supervisor.SystemStats.Module.CallActivityView
{
  internal class CallActivity_ViewModel : ISupervisorViewModel, IDisposable, INotifyPropertyChanged, ICursorOwner
  {
    #region Public Properties

    public QueueTypeParameter QueueTypeParameter
    {
      get { return _QueueTypeParameter; }
      set
      {
        // The QueueNamesLoaded subscription moves from the old parameter to the new one, so only
        // the current parameter can start loading; the old parameter is not disposed here.
        if (value == _QueueTypeParameter) return;
        if (_QueueTypeParameter != null)
          _QueueTypeParameter.QueueNamesLoaded -= QueueNamesLoaded;
        _QueueTypeParameter = value;
        if (_QueueTypeParameter != null)
          _QueueTypeParameter.QueueNamesLoaded += QueueNamesLoaded;
        OnPropertyChanged("QueueTypeParameter");
      }
    }

    public ObservableCollection<IStatisticParameter> HeaderParameters
    {
      get { return _HeaderParameters; }
      set
      {
        if (value == _HeaderParameters) return;
        _HeaderParameters = value;
        OnPropertyChanged("HeaderParameters");
      }
    }

    public QueueListView QueueListView
    {
      get { return _QueueListView; }
      set
      {
        if (value == _QueueListView) return;
        // Replacing the list view, including assigning null in Dispose, disposes the previous one.
        if (_QueueListView != null) _QueueListView.Dispose();
        _QueueListView = value;
        OnPropertyChanged("QueueListView");
      }
    }

    public QueueControlViewModel QueueViewModel
    {
      get { return _QueueModel; }
    }

    private CallActivity_PersistenceModel PersistenceModel
    {
      // The model is created lazily as an empty, invalid instance, so callers never see null even
      // when Hydrate has not run.
      get { return _PersistenceModel ?? (_PersistenceModel = new CallActivity_PersistenceModel()); }
      set
      {
        if (_PersistenceModel == value) return;
        // A replaced model is disposed, which clears and drops its column lists.
        if (_PersistenceModel != null)
          _PersistenceModel.Dispose();
        _PersistenceModel = value;
      }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// The names are copied into a list before the thread starts, so the thread works on a
    /// snapshot. Any running loader is stopped before a new one starts, so this class references at
    /// most one loader thread.
    /// </summary>
    private void QueueNamesLoaded(object sender, EventArgs e)
    {
      var queues = QueueTypeParameter.QueueNames.ToList();
      if (queues == null) return;

      using (TraceTopics.SystemModule.scope("Queue names loaded handler"))
      {
        // The list view's current watch is stopped before the queues of the new names are watched.
        QueueListView.StopWatching(null);
        // We want to immediately display the queue names, rather than waiting until we get statistics back for
        // all of the queues, so counting the number of queues and monitoring the call statistics have been moved
        // to a background thread
        StopLoadingQueueNames();
        _QueueNamesLoadedThread = new Thread(() => UpdateQueueNames(queues));
        _QueueNamesLoadedThread.Start();
      }
    }

    /// <summary>
    /// Each name becomes an InteractionQueue of the currently selected queue type, and the list is
    /// watched with the currently visible columns. This runs on the loader thread and also on the
    /// caller's thread from IsHibernated. StopLoadingQueueNames aborts the thread, and the runtime
    /// raises ThreadAbortException again at the end of the empty catch block.
    /// </summary>
    private void UpdateQueueNames(IEnumerable<IStatisticParameterValue> queues)
    {
      // get types and watch for them
      try
      {
        var interactionManager = InteractionsManager.GetInstance(_Session);
        var queueList =
          queues.Select(parameterValue =>
            new InteractionQueue(interactionManager, new QueueId(QueueTypeParameter.SelectedQueueType, parameterValue.Value))).ToList();

        // With no queues, nothing is watched and the cursor and IsEnabled are left unchanged.
        if (queueList.Count > 0)
        {
          var cols = _QueueModel.ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns;
          SetWaitCursor();
          // ResetCursor is the completion callback that clears the wait state set on the line
          // before.
          QueueListView.StartWatching(queueList, cols, ResetCursor);
        }
      }
      catch (ThreadAbortException)
      {
      }
    }

    private void SessionConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
    {
      // Only the background loader is stopped when the connection goes down; watches that have
      // already started are left as they are.
      if (e.State == ConnectionState.Down)
        StopLoadingQueueNames();
    }

    #endregion

    #region Private Methods

    private void StopLoadingQueueNames()
    {
      if (_QueueNamesLoadedThread != null && _QueueNamesLoadedThread.IsAlive)
      {
        using (TraceTopics.SystemModule.scope("Stop a running UpdateQueueNameThread"))
        {
          // The abort is issued while _StartWatchingQueueCountLock is held, then Join waits at
          // most 500 ms, and the reference is dropped whether or not the thread has ended.
          lock (_StartWatchingQueueCountLock)
          {
            _QueueNamesLoadedThread.Abort();
          }
          _QueueNamesLoadedThread.Join(500);
          _QueueNamesLoadedThread = null;
          // A loader stopped after SetWaitCursor never reaches ResetCursor, its completion
          // callback.
          ResetCursor();
        }
      }
    }

    #endregion

    #region ISupervisorViewModel Implementation

    /// <summary>
    /// Order matters here: the session handler is removed first, then the loader is stopped, then
    /// the list view watch is stopped and the list view released, and only after that are the
    /// column and parameter subscriptions removed and the parameters disposed.
    /// </summary>
    public void Dispose()
    {
      if (_Session != null)
      {
        _Session.ConnectionStateChanged -= SessionConnectionStateChanged;
      }

      // The loader is stopped before the list view is gone, so it never reaches a null
      // QueueListView.
      StopLoadingQueueNames();

      QueueListView.StopWatching(null);
      QueueListView = null;

      _InteractionsFilter = null;

      _QueueModel.ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns.QueueControlColumnsCollectionChanged
        -= VisibleColumnsQueueControlColumnsCollectionChanged;
      _QueueModel.ColumnConfigurationsWatcher.WatchChanged -= ColumnConfigurationsWatcherWatchChanged;

      if (QueueTypeParameter != null)
      {
        QueueTypeParameter.QueueNamesLoaded -= QueueNamesLoaded;
        QueueTypeParameter.SelectedStatisticParameterChanged -= QueueTypeChanged;
        QueueTypeParameter.Dispose();
      }

      if (HeaderParameters != null)
      {
        foreach (var parameter in HeaderParameters)
          parameter.Dispose();
        HeaderParameters.Clear();
      }
      // Assigning null through the property also runs the setter's unsubscribe path.
      QueueTypeParameter = null;

      if (_QueueModel != null)
        _QueueModel.Dispose();
      _QueueModel = null;
    }

    /// <summary>
    /// The visible columns are stored before the type changes, because QueueColumns routes by the
    /// model's current type. For example, on a switch from Line to Station, the columns go into
    /// LineQueueColumns; then the type becomes Station and SetQueueTypeColumns reads
    /// StationQueueColumns. After that the queue watch restarts, with ResetCursor as its callback.
    /// </summary>
    private void QueueTypeChanged(object sender, StatisticParameterChangedArgs e)
    {
      StoreQueueColumns(_QueueModel.GetVisibleColumnsForPersistence());

      var changed = e.ChangedValue as QueueTypeParameterValue;
      // A change whose value is not a QueueTypeParameterValue stops here, after the columns have
      // already been stored.
      if (changed == null) return;
      using (new WaitCursorContainer(this))
      using (TraceTopics.SystemModule.scope("Queue type changed to {}", changed.ParameterValue))
      {
        _QueueModel.QueueType = changed.Type;
        PersistenceModel.QueueTypeParameterValue = changed;
        SetQueueTypeColumns();
        _QueueModel.StartQueueWatch(ResetCursor);
      }
    }

    private void SetQueueTypeColumns()
    {
      var persistedQueueColumns = PersistenceModel.QueueColumns;
      // A missing or empty saved list leaves the Queue_Model's current columns in place.
      if (persistedQueueColumns != null && persistedQueueColumns.Count > 0)
      {
        _QueueModel.SetPersistedQueueColumns(persistedQueueColumns);
      }
    }

    private void StoreQueueColumns(IEnumerable<PersistedQueueColumn> columns)
    {
      // Fewer than two columns are not stored, so the previously saved set for that type is kept;
      // Count() enumerates the sequence to check this.
      if (columns != null && columns.Count() >= 2)
      {
        PersistenceModel.QueueColumns = new List<PersistedQueueColumn>(columns);
      }
    }

    public void GetPersistenceData(List<SerializedType> serializedData)
    {
      // Nothing is added before initialization succeeds or while no queue type is chosen.
      if (!_Initialized || _QueueModel.QueueType == QueueType.None) return;

      StoreQueueColumns(_QueueModel.GetVisibleColumnsForPersistence());

      // The saved type is refreshed from the live selection after the columns are stored.
      PersistenceModel.QueueTypeParameterValue = _QueueTypeParameter.SelectedParameterValue;
      PersistenceModel.IsValid = true; // Peristed data should be considered valid once it gets persisted
      serializedData.Add(SerializerMap.SerializeType(PersistenceModel));
    }

    public IHydrationResult Hydrate(List<SerializedType> serializedData)
    {
      using (TraceTopics.SystemModule.scope("Hydrating this view with persisted data"))
      {
        if (serializedData != null)
        {
          try
          {
            // The deserialized model replaces, and so disposes, the current one. Only
            // ArgumentException is treated as a hydration failure; other exceptions propagate to
            // the caller.
            PersistenceModel = SerializerMap.DeserializeType<CallActivity_PersistenceModel>(serializedData);
            PersistenceModel.IsValid = true; // Deserialized data should be valid
            return new HydrationSuccess();
          }
          catch (ArgumentException e)
          {
            TraceTopics.SystemModule.exception(e);
          }
        }
        // This is reached when the data is null or when deserialization threw an
        // ArgumentException.
        TraceTopics.SystemModule.warning("Serialized data was either null, or did not contain a persistence model for this view");
        return new HydrationFailure();
      }
    }

    /// <summary>
    /// The view has no wizard step, so opening a new view always proceeds.
    /// </summary>
    public bool OpenNewViewWizard()
    {
      return true;
    }

    /// <summary>
    /// Waking while the session is up reloads the queues synchronously on the calling thread.
    /// Hibernating stops the list view's watch if one is active.
    /// </summary>
    public bool IsHibernated
    {
      get { return _IsHibernated; }
      set
      {
        if (value == _IsHibernated) return;
        _IsHibernated = value;
        if (!value && _Session.ConnectionState == ConnectionState.Up)
        {
          UpdateQueueNames(QueueTypeParameter.QueueNames.ToList());
        }

        if (value && _QueueListView.IsWatching)
        {
          _QueueListView.StopWatching(null);
        }
      }
    }

    /// <summary>
    /// PropertyChanged is raised on every set, even when the value is unchanged.
    /// </summary>
    public bool IsEnabled
    {
      get { return _IsEnabled; }
      set
      {
        _IsEnabled = value;
        OnPropertyChanged("IsEnabled");
      }
    }

    /// <summary>
    /// The filter limits the selectable types to Station and Line. If a
    /// SessionDisconnectedException occurs, the queue type and column watcher subscriptions are
    /// removed and _Initialized stays false, so GetPersistenceData adds nothing.
    /// </summary>
    public void InitializeViewModel(Session session)
    {
      try
      {
        Guard.ArgumentNotNull(session, "session");

        _Session = session;
        _Session.ConnectionStateChanged += SessionConnectionStateChanged;

        QueueTypeParameter = new QueueTypeParameter(session,
          ComponentContainerLocator.RootComponentContainer.Resolve<IUserPermissions>(), 
          new QueueNamesAccessAttributes(QueueAccessPermission.View),
          ComponentContainerLocator.RootComponentContainer.Resolve<IUserAccessListPermissions>())
        {
          QueueTypeFilter = qt => qt == QueueType.Station || qt == QueueType.Line
        };
        QueueTypeParameter.SelectedStatisticParameterChanged += QueueTypeChanged;

        var persistedQueueType = PersistenceModel.QueueTypeParameterValue;
        // The type defaults to the first available value only when no saved type came from
        // Hydrate.
        if (persistedQueueType == null && QueueTypeParameter.ParameterValues != null &&
            QueueTypeParameter.ParameterValues.Count > 0)
        {
          PersistenceModel.QueueTypeParameterValue = QueueTypeParameter.ParameterValues[0];
        }

        QueueListView.QueueListViewControlBinder = _QueueModel.QueueListViewControl;
        QueueListView.InteractionContextMenuOpeningEvent = _QueueModel.InteractionContextMenuEventHandler;
        QueueListView.ColumnHeaderContextMenuOpeningEvent = _QueueModel.ColumnHeaderContextMenuEventHandler;

        // The filter hides disconnected interactions in the list view.
        _InteractionsFilter = new QueueInteractionsFilters(QueueListView)
        {
          HideDisconnectedInteractions = true
        };
        QueueListView.IsDragSource = false;

        // This subscription is made before StartWatching, so the watcher's Watching state reaches
        // this view model.
        _QueueModel.ColumnConfigurationsWatcher.WatchChanged += ColumnConfigurationsWatcherWatchChanged;

        HeaderParameters = new ObservableCollection<IStatisticParameter> { QueueTypeParameter };

        _QueueModel.StartWatching();

        _Initialized = true;
      }
      catch (SessionDisconnectedException e)
      {
        if (QueueTypeParameter != null)
          QueueTypeParameter.SelectedStatisticParameterChanged -= QueueTypeChanged;

        if (_QueueModel != null && _QueueModel.ColumnConfigurationsWatcher != null)
          _QueueModel.ColumnConfigurationsWatcher.WatchChanged -= ColumnConfigurationsWatcherWatchChanged;

        _Initialized = false;
        TraceTopics.SystemModule.exception(e);
      }
    }

    /// <summary>
    /// On Watching, this subscribes to visible-column changes, applies the saved columns and
    /// selects the saved queue type. On Stopped, both subscriptions are removed, so a later
    /// Watching state is not handled here.
    /// </summary>
    private void ColumnConfigurationsWatcherWatchChanged(object sender, WatchChangeEventArgs e)
    {
      if (e.State == WatchManagerState.Watching)
      {
        _QueueModel.ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns.QueueControlColumnsCollectionChanged +=
          VisibleColumnsQueueControlColumnsCollectionChanged;

        SetQueueTypeColumns();
        QueueTypeParameter.SelectedParameterValue = PersistenceModel.QueueTypeParameterValue;
      }
      if (e.State == WatchManagerState.Stopped)
      {
        _QueueModel.ColumnConfigurationsWatcher.ColumnConfigurations.VisibleColumns.QueueControlColumnsCollectionChanged
          -= VisibleColumnsQueueControlColumnsCollectionChanged;
        _QueueModel.ColumnConfigurationsWatcher.WatchChanged -= ColumnConfigurationsWatcherWatchChanged;
      }
    }

    private void VisibleColumnsQueueControlColumnsCollectionChanged(object sender,
                                                                    ObservableQueueControlColumnsCollectionChangedEventArgs e)
    {
      // Every change to the visible columns is saved under the current type, subject to the
      // two-column minimum in StoreQueueColumns.
      StoreQueueColumns(_QueueModel.GetVisibleColumnsForPersistence());
    }
    #endregion

    #region Implementation of ICursorOwner

    /// <summary>
    /// The change is run through MainThreadDispatcher, so the loader thread can call it; it also
    /// disables the view until ResetCursor runs.
    /// </summary>
    private void SetWaitCursor()
    {
      // We want to make sure that some code doesn't come in behind us and reset the cursor
      MainThreadDispatcher.Execute(() =>
        {
          Cursor = Cursors.Wait;
          IsEnabled = false;
        });
    }

    private void ResetCursor()
    {
      MainThreadDispatcher.Execute(() =>
        {
          Cursor = Cursors.Arrow;
          IsEnabled = true;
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

    #endregion

    #region INotifyPropertyChanged Implementation

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// The handler is copied to a local, so an unsubscribe between the null check and the call
    /// cannot leave a null delegate.
    /// </summary>
    private void OnPropertyChanged(string propertyName)
    {
      var handler = PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region Private Members

    private QueueTypeParameter _QueueTypeParameter;
    private ObservableCollection<IStatisticParameter> _HeaderParameters;
    /// <summary>
    /// The model and list view are created with the view model, so they exist before
    /// InitializeViewModel wires them together.
    /// </summary>
    private Queue_Model _QueueModel = new Queue_Model();
    private QueueListView _QueueListView = new QueueListView();
    private CallActivity_PersistenceModel _PersistenceModel;
    private QueueInteractionsFilters _InteractionsFilter;
    private Thread _QueueNamesLoadedThread;
    private readonly object _StartWatchingQueueCountLock = new object();
    private bool _Initialized = false;
    private Session _Session;

    private Cursor _Cursor = null;

    private bool _IsHibernated;
    private bool _IsEnabled;

    #endregion
  }
}

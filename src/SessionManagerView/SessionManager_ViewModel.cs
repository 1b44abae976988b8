/*
 * Drives the session manager statistics view: it builds a hierarchical filter over server, session
 * manager and product, waits for the statistic catalog, and then creates a watched statistic tree
 * for the session manager group. UpdateWatching starts and stops watching under a lock, combining
 * connection, hibernation and initializer state, and it runs whenever any of these changes. Saved
 * column widths and expanded rows are applied by InitializeViewModel only if Hydrate succeeded
 * earlier, and GetPersistenceData captures them again. Context menu commands open the alert editor
 * for a selected watched statistic. Dispose removes the subscriptions and releases the tree, the
 * filter and the commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using PELMEDEX.Cafe.CategoriesModule;
using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.Components;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.Alerts;
using PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.AlertService;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Supervisor.SystemStats.Module.Properties;

namespace PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView
{
    internal class SessionManager_ViewModel : ISupervisorViewModel
    {
        #region Member Variables

        // Parameters for identifying what statistics to display
        private readonly HierarchicalParameter _HierarchicalParameter;

        // Session manager session
        private Session _Session;

        // Statistics data model object
        private readonly StatisticColumnWidths _StatisticColumnWidths = new StatisticColumnWidths();
        /// <summary>
        /// InitializerStateChangedHandler adds the watched tree here, and StartWatching and
        /// StopWatching act on this collection.
        /// </summary>
        private readonly WatchedStatisticGroupCollection _WatchedStatisticGroupCollection = new WatchedStatisticGroupCollection();
        private WatchedStatisticTree _WatchedStatisticTree;

        // Persistence data
        private SessionManager_PersistenceModel _PersistenceModel;

        // State variables
        private bool _isWatching;
        /// <summary>
        /// Serializes UpdateWatching, so the check of _isWatching and the start or stop it leads to
        /// happen as one step.
        /// </summary>
        private readonly object _watchLock = new object();
        private readonly IStatisticViewHostInterface _view;

        #endregion

        #region Public Constructors

        public SessionManager_ViewModel(IStatisticViewHostInterface view)
        {
            try
            {
                // SetBusy later writes through _view, so a null view is rejected before anything
                // else runs.
                Guard.ArgumentNotNull(view, "view");

                _view = view;

                IStatisticParameterValue[] initialFilter = {
                StatisticParameterValueFactory.CreateStatisticParameter(MyParameterType.SessionManagerServer,
                    StatisticParameterValue.NoFilter),

                StatisticParameterValueFactory.CreateStatisticParameter(MyParameterType.SessionManager,
                    StatisticParameterValue.NoFilter),

                StatisticParameterValueFactory.CreateStatisticParameter(MyParameterType.SessionManagerProduct,
                    StatisticParameterValue.NoFilter)};

                // The predicate is false only for a SessionManager-typed value equal to All;
                // values of the other two types, and any other SessionManager value, pass.
                _HierarchicalParameter = new HierarchicalParameter(initialFilter, (dpv) => dpv.Type != new ParameterTypeId(MyParameterType.SessionManager) || dpv.Value != StatisticParameterValue.All);

                // Busy stays on until InitializerStateChangedHandler either creates the tree or
                // finds that the group cannot be created.
                SetBusy(true);
                Initializer.InitializerStateChanged += InitializerStateChangedHandler;
                CreateContextMenuCommands();
                // The catalog may be ready already, in which case no change event will come.
                InitializerStateChangedHandler(this, new InitializerStateChangedEventArgs(Initializer.InitializerState));
            }
            catch (Exception ex)
            {
                // Setup errors go to the initializer's critical-exception display instead of
                // propagating out of the constructor.
                Initializer.MainThreadExceptionHandlerDisplayCriticalException(ex);
            }
        }

        #endregion

        #region Public Properties

        public StatisticParameterChainedCollection ViewParametersCollection
        {
            get { return null; }
        }

        private List<ContextMenuCommand> _ContextMenuCommands = new List<ContextMenuCommand>();
        public IEnumerable<ContextMenuCommand> ContextMenuCommands
        {
            get { return _ContextMenuCommands; }

            set
            {
                // Reassigning the same list is ignored, so its own commands are not disposed.
                if (value == _ContextMenuCommands)
                {
                    return;
                }

                if (_ContextMenuCommands != null)
                {
                    // Outgoing commands are disposed before they are dropped; Dispose relies on
                    // this by assigning null.
                    foreach (var item in _ContextMenuCommands)
                    {
                        item.Dispose();
                    }

                    _ContextMenuCommands.Clear();
                    _ContextMenuCommands = null;
                }

                // A null value leaves the field null and returns without a change notification.
                if (value == null)
                {
                    return;
                }

                // The incoming sequence is copied into a new list, so later changes to the
                // caller's collection do not affect the menu.
                _ContextMenuCommands = new List<ContextMenuCommand>(value);
                OnPropertyChanged("ContextMenuCommands");
            }
        }

        public WatchedStatisticTree WatchedStatisticTree
        {
            get { return _WatchedStatisticTree; }

            set
            {
                if (value == _WatchedStatisticTree)
                {
                    return;
                }

                // Setting a different tree disposes the previous one; assigning null, as Dispose
                // does, disposes the current tree and raises the change with null.
                if (_WatchedStatisticTree != null)
                {
                    _WatchedStatisticTree.Dispose();
                }

                _WatchedStatisticTree = value;
                OnPropertyChanged("WatchedStatisticTree");
            }
        }

        public StatisticColumnWidths StatisticColumnWidths
        {
            get { return _StatisticColumnWidths; }
        }

        private StatisticTreeListExpandedRows _StatisticTreeListExpandedRows = new StatisticTreeListExpandedRows();
        public StatisticTreeListExpandedRows StatisticTreeListExpandedRows
        {
            get { return _StatisticTreeListExpandedRows; }

            set
            {
                if (value == _StatisticTreeListExpandedRows)
                {
                    return;
                }

                _StatisticTreeListExpandedRows = value;
                OnPropertyChanged("StatisticTreeListExpandedRows");
            }
        }

        private SessionManager_PersistenceModel PersistenceModel
        {
            // Created on first use with PersistedDataValid false, so InitializeViewModel restores
            // nothing unless Hydrate succeeded first.
            get { return _PersistenceModel ?? (_PersistenceModel = new SessionManager_PersistenceModel {PersistedDataValid = false}); }

            set
            {
                if (_PersistenceModel == value)
                {
                    return;
                }

                _PersistenceModel = value;
            }
        }

        #endregion

        #region Private Methods

        private void StartWatching()
        {
            // The collection starts first, then the hierarchical parameter unless it is already
            // watching; StopWatching reverses this order and calls both without checks.
            _WatchedStatisticGroupCollection.StartWatching();

            if (!_HierarchicalParameter.IsWatching)
            {
                _HierarchicalParameter.StartWatching();
            }
        }

        private void StopWatching()
        {
            _HierarchicalParameter.StopWatching();
            _WatchedStatisticGroupCollection.StopWatching();
        }

        private void CreateContextMenuCommands()
        {
            // Both commands share the same execute and can-execute handlers and differ only in
            // label, tooltip and visibility function; ViewAlerts and IsVisible return opposite
            // values, so only one is shown at a time.
            var contextMenuList = new List<ContextMenuCommand>
                                      {
                                          new ContextMenuCommand(new SupervisorCommand(OpenEditAlertsDialog, CanOpenEditAlertsDialog, ViewAlerts, 
                                              Resources.ViewAlerts, PELMEDEX.Client.Resources.Supervisor.SupervisorGeneric.Alert.BitmapSource16, Resources.ViewAlertsTooltip)),
                                          new ContextMenuCommand(new SupervisorCommand(OpenEditAlertsDialog, CanOpenEditAlertsDialog, IsVisible, 
                                              Resources.EditAlerts, PELMEDEX.Client.Resources.Supervisor.SupervisorGeneric.Alert.BitmapSource16, Resources.EditAlertsTooltip))
                                      };

            IInformationService informationService;
            // The information service is optional; when it cannot be resolved, the menu holds just
            // the two alert commands.
            if (ComponentContainerLocator.RootComponentContainer.TryResolve(out informationService))
            {
                informationService.AppendInformationCommand(contextMenuList);
            }

            // Assigning through the property disposes the initial empty list and raises
            // ContextMenuCommands.
            ContextMenuCommands = contextMenuList;
        }


        private bool CanOpenEditAlertsDialog(object arg)
        {
            // Only watched statistics enable the alert commands; any other argument, including
            // null, disables them.
            return (arg is WatchedStatistic);
        }

        private void OpenEditAlertsDialog(object arg)
        {
            Statistic statistic = null;
            // statistic stays null for other arguments, and the group passed below stays null
            // until the catalog handler has created it.
            var ws = arg as WatchedStatistic;

            if (ws != null)
            {
                statistic = ws.Statistic;
            }

            var editAlerts = ServicesManager.Get<IEditAlerts2>();

            // When Get returns null, the command does nothing.
            if (editAlerts != null)
            {
                editAlerts.EditAlerts(SessionManagerStatisticGroup, statistic);
            }
        }

        private static Visibility ViewAlerts()
        {
            Visibility returnValue = Visibility.Visible;

            // Permissions are resolved on every call; when alert programming is allowed this
            // command is collapsed and the one using IsVisible is shown.
            var alertPermissions = ComponentContainerLocator.RootComponentContainer.Resolve<IAlertPermissions>();
            returnValue = alertPermissions.AllowAlertProgramming ? Visibility.Collapsed : Visibility.Visible;

            return returnValue;
        }

        private static Visibility  IsVisible()
        {
            Visibility returnValue = Visibility.Collapsed;

            var alertPermissions = ComponentContainerLocator.RootComponentContainer.Resolve<IAlertPermissions>();
            returnValue = alertPermissions.AllowAlertProgramming ? Visibility.Visible : Visibility.Collapsed;

            return returnValue;
        }

        /// <summary>
        /// Null until the catalog is ready and group creation succeeds; while it is null,
        /// UpdateWatching does nothing and the catalog handler retries creation on each event.
        /// </summary>
        private StatisticGroup SessionManagerStatisticGroup { get; set; }

        private void SetBusy(bool busy)
        {
            _view.BusyStatus = busy;
        }

        #endregion

        #region ISupervisorViewModel Implementation

        #region Hydration / Dehydration

        public IHydrationResult Hydrate(List<SerializedType> serializedData)
        {
            // Null input or any deserialization exception yields HydrationFailure and leaves the
            // current PersistenceModel in place.
            if (serializedData != null)
            {
                try
                {
                    PersistenceModel = serializedData.DeserializeType<SessionManager_PersistenceModel>();
                    // PersistedDataValid is XmlIgnore, so it is false after deserialization and
                    // must be set here for InitializeViewModel to apply the data.
                    PersistenceModel.PersistedDataValid = true;

                    return new HydrationSuccess();
                }
                catch
                {
                    // Hydration error
                }
            }

            return new HydrationFailure();
        }

        #endregion

        #region IView Boilerplate Code

        public bool OpenNewViewWizard()
        {
            return true;
        }

        public void InitializeViewModel(Session session)
        {
            Guard.ArgumentNotNull(session, "session");

            _Session = session;
            // The handler is subscribed before ConnectionState is read, so a change between the
            // two steps is not missed; setting IsConnected may already start watching through
            // UpdateWatching.
            _Session.ConnectionStateChanged += ConnectionStateChanged;
            IsConnected = _Session.ConnectionState == ConnectionState.Up;

            // Initialize the view now that we have a session
            if (PersistenceModel.PersistedDataValid)
            {
                // Each saved list is applied only when it is non-null, so a model that holds only
                // one of them restores that one alone.
                if (PersistenceModel.ColumnWidths != null)
                {
                    StatisticColumnWidths.ColumnWidthList = PersistenceModel.ColumnWidths;
                    StatisticColumnWidths.ApplyColumnWidths();
                }

                if (PersistenceModel.StatisticTreeListExpandedRows != null)
                {
                    StatisticTreeListExpandedRows.TreeListRowList = PersistenceModel.StatisticTreeListExpandedRows;
                    StatisticTreeListExpandedRows.ApplyExpandedRows();
                }
            }

        }

        public void GetPersistenceData(List<SerializedType> serializedData)
        {
            // Save the custom tree columns widths
            StatisticColumnWidths.ObtainColumnWidths();
            // ToList copies the widths, so later changes to the width list do not alter the saved
            // model.
            PersistenceModel.ColumnWidths = StatisticColumnWidths.ColumnWidthList.ToList();

            StatisticTreeListExpandedRows.ObtainExpandedRows();
            // Stores the list of expanded rows, the form the persistence model holds.
            PersistenceModel.StatisticTreeListExpandedRows = StatisticTreeListExpandedRows.TreeListRowList;

            PersistenceModel.PersistedDataValid = true;

            // serializedData must be non-null; the model is appended after any entries already in
            // it.
            serializedData.Add(PersistenceModel.SerializeType<SessionManager_PersistenceModel>());
        }

        #endregion

        #endregion

        #region IHibernate Implementation

        public bool IsHibernated
        {
            get { return _IsHibernated; }
            set
            {
                // Only a real change triggers UpdateWatching; for example, hibernating a watching
                // view stops it, and waking it starts watching again if the view is still
                // connected and ready.
                if (value == _IsHibernated)
                {
                    return;
                }

                _IsHibernated = value;
                UpdateWatching();
            }
        }

        #endregion

        #region Session Boilerplate Code

        private bool _IsHibernated;
        private bool _IsConnected;
        private bool _failedServerData;

        private void ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            // The change is logged inside a trace scope; only ConnectionState.Up counts as
            // connected, and IsConnected reacts only to an actual change.
            using (var t = TraceTopics.SystemModule.scope(I3Trace.TraceLevel_Status, "Connection state changed to {}, reason {}", e.State, e.Reason))
            {
                IsConnected = (e.State == ConnectionState.Up);
            }
        }

        public bool IsConnected
        {
            get { return _IsConnected; }
            set
            {
                if (value == _IsConnected)
                {
                    return;
                }

                _IsConnected = value;
                UpdateWatching();
            }
        }

        public bool FailedServerData
        {
            get { return _failedServerData; }
            set
            {
                // Unlike the other setters, this one raises FailedServerData even when the value
                // is unchanged.
                _failedServerData = value;
                OnPropertyChanged("FailedServerData");
            }
        }
        #endregion

        #region Initializer Boilerplate Code

        void InitializerStateChangedHandler(object sender, InitializerStateChangedEventArgs e)
        {
            // When the catalog is ready we can initialize config dependant objects
            if (SessionManagerStatisticGroup == null)
            {
                // Until the catalog reports ready, events are ignored and watching is not
                // evaluated.
                if (!e.State.StatisticCatalogReady)
                {
                    return;
                }

                SessionManagerStatisticGroup = StatisticGroupFactory.CreateStatisticGroup("PELMEDEX.SessionManager");
                // A group that cannot be created sets FailedServerData and clears busy; the group
                // stays null, so the next state event tries to create it again.
                if (SessionManagerStatisticGroup == null)
                {
                    FailedServerData = true;
                    SetBusy(false);
                    return;
                }

                try
                {
                    // The tree joins the filter to the group and is added to the watched
                    // collection, so StartWatching covers it.
                    WatchedStatisticTree = new WatchedStatisticTree(_HierarchicalParameter, SessionManagerStatisticGroup);
                    _WatchedStatisticGroupCollection.Add(WatchedStatisticTree);
                    SetBusy(false);
                }
                catch (Exception ex)
                {
                    // On failure the exception is traced and UpdateWatching is skipped for this
                    // event; because the group is already set, later events skip creation and go
                    // straight to UpdateWatching.
                    TraceTopics.SystemModule.exception(ex);
                    return;
                }
            }

            // Runs on every state event once the group exists, so initializer changes can start or
            // stop watching.
            UpdateWatching();
        }

        #endregion

        #region State Management Helper Methods

        private void UpdateWatching()
        {
            if (SessionManagerStatisticGroup == null)
            {
                return;
            }

            bool lockTaken = false;
            try
            {
                // The ref flag records whether the lock was actually taken, so finally releases it
                // only in that case.
                Monitor.Enter(_watchLock, ref lockTaken);

                if (_isWatching)
                {
                    // Disconnection, hibernation or an initializer NotReady state, any one of
                    // them, stops active watching.
                    if (!IsConnected || IsHibernated || Initializer.InitializerState.NotReady)
                    {
                        StopWatching();
                        _isWatching = false;
                        return;
                    }
                }

                // Starting needs every condition at once; for example, with watching off, being
                // connected, not hibernated and in the Ready state starts it.
                if (!_isWatching && IsConnected && !IsHibernated && Initializer.InitializerState.Ready)
                {
                    StartWatching();
                    _isWatching = true;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_watchLock);
                }
            }
        }

        #endregion
        #region PropertyChanged Boilerplate Code

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local, so an unsubscribe between the null check and the
            // call cannot leave a null delegate.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Clean-up Boilerplate Code

        public void Dispose()
        {
            // Commands and the tree are disposed through their setters, with watching stopped in
            // between; then the filter, the collection and both event subscriptions are released
            // so that these events no longer reach this object.
            ContextMenuCommands = null;

            // Runs whether or not watching is currently active.
            StopWatching();

            WatchedStatisticTree = null;

            _PersistenceModel = null;

            if (_HierarchicalParameter != null)
            {
                _HierarchicalParameter.Dispose();
            }

            if (_WatchedStatisticGroupCollection != null)
            {
                _WatchedStatisticGroupCollection.Clear();
            }

            if (_Session != null)
            {
                _Session.ConnectionStateChanged -= ConnectionStateChanged;
                _Session = null;
            }

            Initializer.InitializerStateChanged -= InitializerStateChangedHandler;
        }

        #endregion
    }
}

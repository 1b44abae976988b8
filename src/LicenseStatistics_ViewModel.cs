/*
 * Drives a license statistics view. A license type parameter and a license server parameter pick
 * which license values a query-backed parameter provider watches, and a statistic group supplies
 * the columns shown in a StatisticListViewModel. Initialization runs on a worker task: it does its
 * setup on the main thread, then blocks on _StatisticListViewModelLoaded until the provider's
 * QueryFinished handler builds the list view model and the watched list and signals the event.
 * Changing the license type tears this down and runs the same path again. Hydrate and
 * GetPersistenceData move the license type, visible statistics, column widths and sort order in
 * and out of LicenseStatistics_PersistenceModel, and context menu commands edit alerts or hide and
 * add statistics, saving each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PELMEDEX.Cafe.Interface;
using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.Client.Common;
using PELMEDEX.Client.Common.Threading;
using PELMEDEX.Client.Resources.Supervisor.SupervisorGeneric;
using PELMEDEX.Components;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.Alerts;
using PELMEDEX.Statistics.UI.Controls.Helpers;
using PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions;
using PELMEDEX.Statistics.UI.Controls.Wizard;
using PELMEDEX.Supervisor.Common.Module;
using PELMEDEX.Supervisor.Common.Module.CommonDialogs;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.AlertService;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Supervisor.SystemStats.Module.Properties;
using PELMEDEX.Windows.Controls.Dialog;

namespace PELMEDEX.Supervisor.SystemStats.Module
{
    internal class LicenseStatistics_ViewModel :
        INotifyPropertyChanged,
        ISupervisorViewModel,
        IDisposable
    {
        /// <summary>
        /// Each read builds a new selector that pairs the plain column header template with the
        /// statistic column header template for the unsorted state; the ascending and descending
        /// properties below do the same for their sort states.
        /// </summary>
        public DataTemplateSelector NoSortTemplateSelector
        {
            get
            {
                return
                    new StatisticListColumnHeaderTemplateSelector
                    {
                        RegularSortColumnHeaderTemplate = ListViewSortingExtenderResources.HeaderTemplateSortNon,
                        StatisticColumnHeaderTemplate = StatisticListResources.StatisticNoSortHeaderTemplate,
                    };
            }
        }

        public DataTemplateSelector AscendingSortTemplateSelector
        {
            get
            {
                return
                    new StatisticListColumnHeaderTemplateSelector
                    {
                        RegularSortColumnHeaderTemplate = ListViewSortingExtenderResources.HeaderTemplateSortAsc,
                        StatisticColumnHeaderTemplate = StatisticListResources.StatisticAscendingSortHeaderTemplate,
                    };
            }
        }

        public DataTemplateSelector DescendingSortTemplateSelector
        {
            get
            {
                return
                    new StatisticListColumnHeaderTemplateSelector
                    {
                        RegularSortColumnHeaderTemplate = ListViewSortingExtenderResources.HeaderTemplateSortDesc,
                        StatisticColumnHeaderTemplate = StatisticListResources.StatisticDescendingSortHeaderTemplate,
                    };
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when the new value differs by ==, so assigning the same
        /// persisted sort again sends no notification.
        /// </summary>
        public ColumnSortDirectionAndIndex SortDirectionAndIndex
        {
            get { return _sortDirectionAndIndex; }
            set
            {
                if (value == _sortDirectionAndIndex)
                {
                    return;
                }
                _sortDirectionAndIndex = value;
                OnPropertyChanged("SortDirectionAndIndex");
            }
        }

        public StatisticColumnWidths StatisticColumnWidths
        {
            get
            {
                return _statisticColumnWidths;
            }
        }

        /// <summary>
        /// Only the license type parameter is placed in this chain; the server parameter is chosen
        /// in code and never shown.
        /// </summary>
        public StatisticParameterChainedCollection ViewParametersCollection
        {
            get { return _ViewParametersCollection; }       // _ViewParametersCollection is not always initialized due to loading/Hibernate issues
            // Disposes the collection being replaced, so assigning null in Dispose also disposes
            // the current one.
            private set
            {
                if (_ViewParametersCollection != null)
                {
                    _ViewParametersCollection.Dispose();
                }
                _ViewParametersCollection = value;
            }
        }


        /// <summary>
        /// The Persistence Model
        /// </summary>
        private LicenseStatistics_PersistenceModel PersistenceModel
        {
            // Created lazily with PersistedDataValid false, so callers never get null, and a model
            // that was never hydrated counts as having nothing to restore.
            get { return _PersistenceModel ?? (_PersistenceModel = new LicenseStatistics_PersistenceModel { PersistedDataValid = false }); }

            set
            {
                if (_PersistenceModel == value)
                {
                    return;
                }
                _PersistenceModel = value;
            }
        }

        public IEnumerable<ContextMenuCommand> ContextMenuCommands
        {
            get { return _contextMenuCommands; }
        }

        public WatchedStatisticList WatchedStatisticList
        {
            get { return _WatchedStatisticList; }
            // Swapping lists keeps _watchedStatisticGroupCollection in step: the old list is
            // removed and disposed before the new one is added, so StartWatching and StopWatching
            // act only on the current list.
            set
            {
                if (value == _WatchedStatisticList)
                {
                    return;
                }

                if (_WatchedStatisticList != null)
                {
                    _watchedStatisticGroupCollection.Remove(_WatchedStatisticList);
                    _WatchedStatisticList.Dispose();
                }

                _WatchedStatisticList = value;

                // If the StatisticListViewModel has already been created then set its WatchedStatisticList
                if (StatisticListViewModel != null)
                {
                    // The list view model is bound to the UI, so the new list is handed to it on
                    // the main thread.
                    MainThreadDispatcher.Execute(() => StatisticListViewModel.WatchedStatisticList = _WatchedStatisticList);
                }

                // There is no need to set  StatisticListViewModel.WatchedStatisticList for the first time because the control itself
                // creates the StatisticListViewModel when it's loaded with parent's datacontext.
                // In case of re-creating WatchedStatisticList due to license type change, data binding will pick up event notification change and set it.
                if (_WatchedStatisticList != null)
                {
                    _watchedStatisticGroupCollection.Add(_WatchedStatisticList);
                }
                OnPropertyChanged("WatchedStatisticList");
            }
        }

        public StatisticListViewModel StatisticListViewModel
        {
            get { return _statisticListViewModel; }
            // Disposes the view model being replaced, so each re-initialization and Dispose (which
            // assigns null) releases the previous one.
            private set
            {
                if (value == _statisticListViewModel)
                {
                    return;
                }
                if (_statisticListViewModel != null)
                {
                    _statisticListViewModel.Dispose();
                }
                _statisticListViewModel = value;
                OnPropertyChanged("StatisticListViewModel");
            }
        }

        /// <summary>
        /// Shared type id for the license type parameter, used both to build it and to filter the
        /// license query.
        /// </summary>
        static ParameterTypeId LicenceTypeId = new ParameterTypeId(MyParameterType.LicenseType);

        private StatisticListViewModel _statisticListViewModel;


        /// <summary>
        /// The collections are created before CreateContextCommands because that method appends to
        /// _contextMenuCommands. The license type starts at "Concurrent" with no "all" option, and
        /// its change event is subscribed here so that every later selection re-runs
        /// initialization.
        /// </summary>
        public LicenseStatistics_ViewModel(ICursorOwner cursorOwner)
        {
            _watchedStatisticGroupCollection = new WatchedStatisticGroupCollection();
            _contextMenuCommands = new List<ContextMenuCommand>();

            _statisticColumnWidths = new StatisticColumnWidths();

            Guard.ArgumentNotNull(cursorOwner, "cursorOwner");
            _cursorOwner = cursorOwner;

            CreateContextCommands();

            IStatisticParameterValue firstLicenseTypeValue = StatisticParameterValueFactory.CreateStatisticParameter(new ParameterValue(LicenceTypeId, "Concurrent"));
            _ServerParameter = new StatisticParameter(new ParameterTypeId(MyParameterType.LicenseServer)) { AllowValueAll = false };
            _LicenseTypeParameter = new StatisticParameter(LicenceTypeId, firstLicenseTypeValue.Value) { AllowValueAll = false, SelectedParameterValue = firstLicenseTypeValue };

            _LicenseTypeParameter.SelectedStatisticParameterChanged += LicenseTypeChanged;

            // This the the only place this Parameter Collection is initialized to a valid chain of parameters...
            ViewParametersCollection = new StatisticParameterChainedCollection(new[]
            {
                _LicenseTypeParameter
            });
        }

        /// <summary>
        /// Loads the server values, selects the first one, builds the license provider from the
        /// current selections and creates the statistic group filtered to that server and license
        /// type. When no server values load, it returns before creating a provider or a group.
        /// </summary>
        private void InitializeParametersAndStatistics()
        {
            _ServerParameter.Load("[[*]]");

            // Nothing I can do here.
            if (_ServerParameter.ParameterValues.Count() == 0)
            {
                return;
            }

            _ServerParameter.SelectedParameterValue = _ServerParameter.ParameterValues[0];

            InitializeLicenseParameterProvider();

            _licenseStatisticGroup = StatisticGroupFactory.CreateStatisticGroup("PELMEDEX.Licenses");

            // The group is filtered by the first server value, which is the same one selected
            // above, together with the selected license type.
            _licenseStatisticGroup.AssignStatisticParameters(new[]
            {
                _ServerParameter.ParameterValues[0],
                _LicenseTypeParameter.SelectedParameterValue,
            });
        }

        /// <summary>
        /// Detaches and disposes any earlier provider before building a new one, so an old query
        /// can no longer call ParameterQueryStarting or ParameterQueryFinished. If either parameter
        /// or its selection is missing, it returns after that cleanup and leaves no provider.
        /// </summary>
        private void InitializeLicenseParameterProvider()
        {
            if (_licenseParameterProvider != null)
            {
                ParameterFromQueryProvider parameterFromQueryProvider = _licenseParameterProvider as ParameterFromQueryProvider;
                if (parameterFromQueryProvider != null)
                {
                    parameterFromQueryProvider.QueryStarting -= ParameterQueryStarting;
                    parameterFromQueryProvider.QueryFinished -= ParameterQueryFinished;
                }
                DeinitializeLicenseParameterProvider();
            }

            if (_ServerParameter == null || _ServerParameter.SelectedParameterValue == null || _LicenseTypeParameter == null || _LicenseTypeParameter.SelectedParameterValue == null)
            {
                return;
            }

            // Asks for License parameter values limited to the selected server and license type;
            // for example, server S with type Concurrent watches only the Concurrent licenses on
            // S.
            FilteredParameterQuery filteredParameterQuery = new FilteredParameterQuery(
                new ParameterTypeId(MyParameterType.License),
                new []
                {
                    new ParameterValue(new ParameterTypeId(MyParameterType.LicenseServer),
                        _ServerParameter.SelectedParameterValue.Value),
                    new ParameterValue(LicenceTypeId,
                        _LicenseTypeParameter.SelectedParameterValue.Value)
                });


            ParameterFromQueryProvider newParameterFromQueryProvider = new ParameterFromQueryProvider(filteredParameterQuery);


            // These handlers are what pause watching and later build the list view model, so they
            // must be attached before the provider is stored and used.
            newParameterFromQueryProvider.QueryStarting += ParameterQueryStarting;
            newParameterFromQueryProvider.QueryFinished += ParameterQueryFinished;

            _licenseParameterProvider = newParameterFromQueryProvider;
        }

        /// <summary>
        /// Unhooks the query handlers before disposing, then clears the field so
        /// UpdatePersistenceModel and the other null checks see that no provider exists.
        /// </summary>
        private void DeinitializeLicenseParameterProvider()
        {
            if (_licenseParameterProvider == null)
            {
                return;
            }

            ParameterFromQueryProvider parameterFromQueryProvider = _licenseParameterProvider as ParameterFromQueryProvider;
            if (parameterFromQueryProvider != null)
            {
                parameterFromQueryProvider.QueryStarting -= ParameterQueryStarting;
                parameterFromQueryProvider.QueryFinished -= ParameterQueryFinished;
            }

            _licenseParameterProvider.Dispose();
            _licenseParameterProvider = null;
        }

        /// <summary>
        /// While a new license query runs, watching is paused and the wait cursor is shown; if
        /// nothing is being watched yet, neither happens.
        /// </summary>
        private void ParameterQueryStarting(object sender, EventArgs e)
        {
            if (_watchedStatisticGroupCollection.IsWatching)
            {
                SetWaitCursor(true);
                _watchedStatisticGroupCollection.StopWatching();
            }
        }

        private void ParameterQueryFinished(object sender, EventArgs e)
        {
            // Runs only when nothing is being watched and the session is up. It builds the list
            // view model first, which signals _StatisticListViewModelLoaded, then the watched
            // list, then resumes watching and clears the wait cursor that InitializeParameters or
            // ParameterQueryStarting set.
            if (!_watchedStatisticGroupCollection.IsWatching && _Session.ConnectionState == ConnectionState.Up)
            {
                CreateStatisticListViewModel();

                CreateWatchedStatisticList();
                _watchedStatisticGroupCollection.StartWatching();
                SetWaitCursor(false);
            }
        }

        private void SetWaitCursor(bool wait)
        {
            // Runs the cursor change through MainThreadDispatcher, so it can be called from the
            // worker task or from provider events.
            MainThreadDispatcher.Execute<bool>(SetWaitCursorImpl, wait);
        }

        private void SetWaitCursorImpl(bool wait)
        {
            if (_cursorOwner != null)
            {
                _cursorOwner.Cursor = wait ? Cursors.Wait : Cursors.Arrow;
            }
            // The WinForms cursor is reset to the arrow whatever the value of wait; only the
            // owner's cursor shows the wait state.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
        }

        /// <summary>
        /// The license type has changed.
        /// </summary>
        private void LicenseTypeChanged(object sender, StatisticParameterChangedArgs e)
        {
            // Each license type change rebuilds the provider, group and list through the
            // asynchronous Initialize path.
            using (TraceTopics.SystemModule.scope(I3Trace.TraceLevel_Note, "License type changed"))
            {
                Initialize();
            }
        }

        /// <summary>
        /// Gets a list of objects for persisting data into local data base.
        /// </summary>
        /// <param name="serializedData">Gets a list of serialized objects are to be persisted in local data base</param>
        public void GetPersistenceData(List<SerializedType> serializedData)
        {
            // Reads the current widths from the columns and copies the sort into the model; the
            // statistic group and license type stored by the last UpdatePersistenceModel call are
            // serialized as they are.
            StatisticColumnWidths.ObtainColumnWidths();
            PersistenceModel.ColumnWidths = StatisticColumnWidths.ColumnWidthList.ToList();
            PersistenceModel.SortDirectionAndIndex = SortDirectionAndIndex;

            serializedData.Add(PersistenceModel.SerializeType());
        }

        /// <summary>
        /// Rehydrates the view.
        /// </summary>
        /// <param name="serializedData">A list of serialized data that was persisted and is being provided to the view to rehydrate.</param>
        /// <returns></returns>
        public IHydrationResult Hydrate(List<SerializedType> serializedData)
        {
            using (TraceTopics.SystemModule.scope(I3Trace.TraceLevel_Note, "Hydrating the view"))
            {
                // The deserialization runs through AsyncWrapper with the main thread exception
                // handler. A successful read marks the model valid and reports Valid; a null list
                // or a thrown exception falls through to Invalid_And_Remove.
                HydrationVerifying result = new HydrationVerifying();
                AsyncWrapper.Current.Execute(() =>
                {
                    if (serializedData != null)
                    {
                        try
                        {
                            PersistenceModel = serializedData.DeserializeType<LicenseStatistics_PersistenceModel>();
                            PersistenceModel.PersistedDataValid = true;
                            result.Result = HydrationVerifying.HydrationVerificationResult.Valid;
                            return;
                        }
                        catch (Exception e)
                        {
                            TraceTopics.SystemModule.exception(e);
                            //Do nothing, drop through and set the model to not valid with invalid result.
                        }
                    }
                    result.Result = HydrationVerifying.HydrationVerificationResult.Invalid_And_Remove;
                }, null, Initializer.MainThreadExceptionHandler);
                return result;
            }
        }

        /// <summary>
        /// Initializes the view model with the supplied SessionHandler.
        /// </summary>
        /// <param name="session">A session manager handler.</param>
        public void InitializeViewModel(Session session)
        {
            _Session = session;

            // When valid persisted data holds a license type, that type is restored and the method
            // returns without calling Initialize, so initialization then comes only through
            // LicenseTypeChanged if this assignment raises SelectedStatisticParameterChanged.
            if (_PersistenceModel != null && _PersistenceModel.PersistedDataValid && _PersistenceModel.LicenseTypeParameterSerializer != null)
            {
                _LicenseTypeParameter.SelectedParameterValue = PersistenceModel.LicenseTypeParameterSerializer.ToParameterValue();
                return;
            }
            Initialize();
        }

        private void Initialize()
        {
            // The setup runs on a thread pool task because InitializeParameters blocks until the
            // list view model is ready.
            Task.Factory.StartNew(InitializeParameters);
        }
        private void InitializeParameters()
        {
            using (TraceTopics.SystemModule.scope(I3Trace.TraceLevel_Note, "Initializing"))
            {
                // Teardown and setup run on the main thread. A repeat call first deinitializes,
                // which also resets _StatisticListViewModelLoaded, so the wait below is for the
                // new list view model.
                MainThreadDispatcher.Execute(() =>
                {
                    if (_isInitialized)
                    {
                        Deinitialize();
                    }
                    SetWaitCursor(true);
                    InitializeParametersAndStatistics();
                    _isInitialized = true;
                });
                // Blocks this worker thread until StatisticListViewModelInitialized sets the
                // event. Deinitialize resets it, so a re-initialization waits for the new list
                // view model.
                _StatisticListViewModelLoaded.WaitOne();
                MainThreadDispatcher.Execute(()=>
                {
                    // The saved selection is applied before the persistence model is refilled from
                    // the group.
                    if (PersistenceModel.PersistedDataValid)
                    {
                        PersistenceModel.StatisticGroupSerializer.UpdateStatisticGroup(_licenseStatisticGroup);
                    }
                    UpdatePersistenceModel();
                });
            }
        }

        /// <summary>
        /// Reverses InitializeParametersAndStatistics: it stops watching, drops the provider and
        /// empties the group, then resets the loaded event and the flag so the next Initialize can
        /// run again.
        /// </summary>
        private void Deinitialize()
        {
            using (TraceTopics.SystemModule.scope(I3Trace.TraceLevel_Note, "De-Initializing"))
            {
                // This will dispose any StatisticSnapshot subscriptions
                if (_watchedStatisticGroupCollection.IsWatching)
                {
                    _watchedStatisticGroupCollection.StopWatching();
                }

                // This unsubscribes from the parameter snapshot
                DeinitializeLicenseParameterProvider();

                if (_licenseStatisticGroup != null)
                {
                    _licenseStatisticGroup.Clear();
                }

                _StatisticListViewModelLoaded.Reset();
                _isInitialized = false;
            }
        }

        /// <summary>
        /// Runs the synchronous setup directly, without the worker task or the wait, and always
        /// reports success.
        /// </summary>
        public bool OpenNewViewWizard()
        {
            InitializeParametersAndStatistics();
            return true;
        }

        //Ensures that when the view model hibernates, the ViewParametersCollection eliminates all its subscribers and StatisticSnapshots
        public bool IsHibernated
        {
            // Passing true drops the provider and stops watching. Passing false rebuilds the
            // provider from the current selections and restarts watching, which attaches new query
            // handlers.
            set
            {
                if (_watchedStatisticGroupCollection == null)
                {
                    return;
                }

                if (value)
                {
                    DeinitializeLicenseParameterProvider();
                    _watchedStatisticGroupCollection.StopWatching();
                }
                else
                {
                    InitializeLicenseParameterProvider();
                    _watchedStatisticGroupCollection.StartWatching();
                }
            }
        }

        #region ContextCommands

        /// <summary>
        /// Create command
        /// </summary>
        private void CreateContextCommands()
        {
            // The view and edit entries both open the same alerts dialog. Their visibility
            // callbacks are opposites, so only one shows, depending on whether alert programming
            // is allowed.
            _contextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(OpenEditAlertsDialog,
                CanOpenEditAlertsDialog,
                ViewAlerts,
                Resources.ViewAlerts,
                Alert.BitmapSource16,
                Resources.ViewAlertsTooltip)));
            _contextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(OpenEditAlertsDialog,
                CanOpenEditAlertsDialog,
                IsVisible,
                Resources.EditAlerts,
                Alert.BitmapSource,
                Resources.EditAlertsTooltip)));
            // An entry built only from the IsVisible callback, so it shows and hides together with
            // the edit alerts entry.
            _contextMenuCommands.Add(new ContextMenuCommand(IsVisible));
            // Removing is enabled only for a statistic that is in the current group; adding and
            // removing through the selection dialog is always enabled.
            _contextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(RemoveStatistic,
                CanRemoveStatistic,
                null,
                Resources.RemoveStatistic,
                PELMEDEX.Client.Resources.Generic.DeleteColumn.BitmapSource,
                Resources.RemoveStatisticTooltip)));
            _contextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(AddRemoveStatistics,
                x => true,
                null,
                Resources.OpenStatisticSelectionDialog,
                PELMEDEX.Client.Resources.Generic.Edit.BitmapSource,
                Resources.OpenStatisticSelectionDialogTooltip)));

            IInformationService informationService;
            // When an information service is registered, it appends its own commands after the
            // five above; otherwise the list stays at five.
            if (ComponentContainerLocator.RootComponentContainer.TryResolve(out informationService))
            {
                informationService.AppendInformationCommand(_contextMenuCommands);
            }
        }

        /// <summary>
        /// Is View View visible
        /// </summary>
        /// <returns>Menu visibility</returns>
        private static Visibility ViewAlerts()
        {
            // Shown only when alert programming is not allowed, which is the opposite of
            // IsVisible.
            return !ComponentContainerLocator.RootComponentContainer.Resolve<IAlertPermissions>().AllowAlertProgramming ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Is Command visible
        /// </summary>
        /// <returns>Menu visibility</returns>
        private static Visibility IsVisible()
        {
            return ComponentContainerLocator.RootComponentContainer.Resolve<IAlertPermissions>().AllowAlertProgramming ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Whether can open edit alert dialog
        /// </summary>
        /// <param name="arg"></param>
        /// <returns>can open edit alert dialog</returns>
        private static bool CanOpenEditAlertsDialog(object arg)
        {
            return arg is WatchedStatistic;
        }

        /// <summary>
        /// Open edit alerts dlg
        /// </summary>
        /// <param name="arg"></param>
        private void OpenEditAlertsDialog(object arg)
        {
            Statistic stat = null;

            WatchedStatistic watchedStatistic = arg as WatchedStatistic;
            if (watchedStatistic != null)
            {
                stat = watchedStatistic.Statistic;
            }

            IEditAlerts2 editAlert2 = ServicesManager.Get<IEditAlerts2>();
            if (editAlert2 != null)
            {
                editAlert2.EditAlerts(_licenseStatisticGroup, stat);
            }
        }

        /// <summary>
        /// Remove or add different statistics.
        /// </summary>
        /// <param name="obj">an object we don't use.</param>
        private void AddRemoveStatistics(object obj)
        {
            OpenAddRemoveStatisticsPage();
        }

        /// <summary>
        /// Open Add remove statistics dialog
        /// </summary>
        private void OpenAddRemoveStatisticsPage()
        {
            // The dialog view model works on _licenseStatisticGroup directly; the existing comment
            // below says that it applies changes only on OK.
            StatisticSelectionDialogViewModel viewModel = new StatisticSelectionDialogViewModel(_licenseStatisticGroup)
            {
                HelpButtonActionFactory = () => new HelpButtonAction(HelpIds.LicenseStatisticsView)        // This is public (Reduces memory footprint)
            };

            StatisticSelectionDialog dialog = new StatisticSelectionDialog(viewModel)
            {
                Title = Resources.LicenseStatisticsCaption
            };

            dialog.ShowModalDialog();

            SetWaitCursor(true);

            // The dialog result will be checked for OK status in the StatisticSelectionDialogViewModel to determine whether or not
            // to apply the changes to the snapshot.
            if (viewModel.DialogResult.IsOk())
            {
                // Assigning the group again lets the list view model pick up the changed selection
                // before it is saved.
                StatisticListViewModel.StatisticGroup = _licenseStatisticGroup;
                UpdatePersistenceModel();
            }

            SetWaitCursor(false);
        }

        /// <summary>
        /// Can remove the statistics
        /// </summary>
        /// <param name="arg"></param>
        /// <returns>Can remove the statistics</returns>
        private bool CanRemoveStatistic(object arg)
        {
            Statistic stat = GetStatistic(arg);

            // Matches by StatisticDefinition.Id rather than by reference, so a statistic from a
            // watched row matches its entry in the group.
            return stat != null && _licenseStatisticGroup != null && _licenseStatisticGroup.FirstOrDefault(x => x.StatisticDefinition.Id == stat.StatisticDefinition.Id) != null;
        }

        /// <summary>
        /// Removes a statistic from the grid
        /// </summary>
        /// <param name="obj">object that represents a statistic</param>
        private void RemoveStatistic(object obj)
        {
            Statistic stat = GetStatistic(obj);

            Statistic statFromGroup = _licenseStatisticGroup.Find(x => x.StatisticDefinition.Id == stat.StatisticDefinition.Id);

            if (statFromGroup != null)
            {
                _licenseStatisticGroup[statFromGroup] = StatisticVisibility.NotVisible;
                StatisticListViewModel.StatisticGroup = _licenseStatisticGroup;
                UpdatePersistenceModel();
            }
        }

        /// <summary>
        /// Gets a statistic from an object.
        /// </summary>
        /// <param name="obj">an object that we want to see if it is a statistic.</param>
        /// <returns>a statistic if it can be found, otherwise we return null.</returns>
        private static Statistic GetStatistic(object obj)
        {
            // A WatchedStatistic is unwrapped to its Statistic; any other object is cast, so a
            // non-statistic argument yields null.
            if (obj == null)
            {
                return null;
            }
            Statistic statistic;

            WatchedStatistic watchedStatistic = obj as WatchedStatistic;
            if (watchedStatistic != null)
            {
                statistic = watchedStatistic.Statistic;
            }
            else
            {
                statistic = obj as Statistic;
            }
            return statistic;
        }
        #endregion

        /// <summary>
        /// Updates the persistence model if there is any change to the statistic list, sorting or column width
        /// </summary>
        private void UpdatePersistenceModel()
        {
            // With no list view model or provider there is nothing to read from, so the model is
            // marked invalid and the rest is skipped.
            if (StatisticListViewModel == null || _licenseParameterProvider == null)
            {
                // This happens when this routine is called from the content loader rehydrate indirectly
                // into a user control that fails to load it's ViewContext.  In that case, we haven't initialized or
                // loaded the stats yet, so the persistence model is incorrect until the ViewContext is fixed.
                TraceTopics.SystemModule.warning("Not updating the persistence model either the list view or the parameter provider is null");
                PersistenceModel.PersistedDataValid = false;
                return;
            }

            // -------------------------------------------------------------------------
            // Parameters.
            if (PersistenceModel.SerializableParameterValues != null)
            {
                // The parameter value list is cleared or created here; this method adds no entries
                // to it.
                PersistenceModel.SerializableParameterValues.Clear();
            }
            else
            {
                PersistenceModel.SerializableParameterValues = new List<ParameterValueSerializer>();
            }

            // -------------------------------------------------------------------------
            // Statistics.
            if (PersistenceModel.StatisticGroupSerializer == null)
            {
                PersistenceModel.StatisticGroupSerializer = new StatisticGroupSerializer();
            }
            // The statistic selection is read from the list view model's group, which
            // RemoveStatistic and the selection dialog reassign before calling here.
            PersistenceModel.StatisticGroupSerializer.FromStatisticGroup(StatisticListViewModel.StatisticGroup);

            // -------------------------------------------------------------------------
            // license type selection.
            if (_LicenseTypeParameter != null && _LicenseTypeParameter.SelectedParameterValue != null)
            {
                // The license type serializer is created once and then updated in place on later
                // calls.
                if (PersistenceModel.LicenseTypeParameterSerializer == null)
                {
                    PersistenceModel.LicenseTypeParameterSerializer =
                        new ParameterValueSerializer(_LicenseTypeParameter.SelectedParameterValue);
                }
                else
                {
                    PersistenceModel.LicenseTypeParameterSerializer.FromParameterValue(
                        _LicenseTypeParameter.SelectedParameterValue);
                }
            }

            // -------------------------------------------------------------------------
            // Column widths.
            StatisticColumnWidths.ObtainColumnWidths();
            PersistenceModel.ColumnWidths = StatisticColumnWidths.ColumnWidthList.ToList();
            PersistenceModel.SortDirectionAndIndex = SortDirectionAndIndex;

            // Marked valid only after every part has been written, so a partial update is never
            // flagged as restorable.
            PersistenceModel.PersistedDataValid = true;
        }

        private void CreateWatchedStatisticList()
        {
            using (TraceTopics.SystemModule.scope("Creating data model WatchedStatisticList"))
            {
                // The watched list shares the provider, group and lookup key with the list view
                // model, so both see the same rows.
                WatchedStatisticList = new WatchedStatisticList(_licenseParameterProvider, _licenseStatisticGroup, LookupKeyFunction);
            }
        }

        private void CreateStatisticListViewModel()
        {
            using (TraceTopics.SystemModule.scope(I3Trace.TraceLevel_Note, "Creating StatisticListViewModel"))
            {
                // The new view model is passed straight to StatisticListViewModelInitialized,
                // which stores it and releases the waiting worker task.
                StatisticListViewModelInitialized(new StatisticListViewModel(_licenseParameterProvider, _licenseStatisticGroup, LookupKeyFunction, Resources.LicenseViewHeader));
            }
        }

        // Called on the thread that initially populated StatisticListViewModel.StatisticGroup
        // If an exception was thrown OR null was provided, the call will be made with a null argument.
        private void StatisticListViewModelInitialized(StatisticListViewModel initializedViewModel)
        {
            using (TraceTopics.SystemModule.scope(I3Trace.TraceLevel_Note, "Initialization of view model completed, finalizing view"))
            {
                // After the StatisticListViewModel is asynchronously initialized, apply the persisted column widths
                StatisticListViewModel = initializedViewModel;

                if (PersistenceModel.PersistedDataValid)
                {
                    if (PersistenceModel.ColumnWidths != null)
                    {
                        StatisticColumnWidths.ColumnWidthList = PersistenceModel.ColumnWidths;
                        StatisticColumnWidths.ApplyColumnWidthsAndOrder();
                    }
                    if (PersistenceModel.SortDirectionAndIndex != null)
                    {
                        SortDirectionAndIndex = PersistenceModel.SortDirectionAndIndex;
                    }
                }

                // Releases InitializeParameters, which then applies the saved statistic selection
                // and refreshes the persistence model.
                _StatisticListViewModelLoaded.Set();

                // Notifies bindings of the parameter collection once the list view model exists.
                OnPropertyChanged("ViewParametersCollection");
            }
        }

        /// <summary>
        /// Rows and statistics are matched by each statistic's LookupKey.
        /// </summary>
        private static object LookupKeyFunction(Statistic arg)
        {
            return arg.LookupKey;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local first so that a handler removed on another thread
            // between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Watching stops before the provider is disposed, and the collection is disposed after
        /// both. The license type handler is detached before that parameter is disposed. After this
        /// call ContextMenuCommands returns null.
        /// </summary>
        public void Dispose()
        {
            _contextMenuCommands = null;

            _watchedStatisticGroupCollection.StopWatching();
            DeinitializeLicenseParameterProvider();
            _watchedStatisticGroupCollection.Dispose();

            if (_licenseStatisticGroup != null)
            {
                _licenseStatisticGroup.Clear();
            }

            ViewParametersCollection = null;

            _LicenseTypeParameter.SelectedStatisticParameterChanged -= LicenseTypeChanged;
            _LicenseTypeParameter.Dispose();
            _ServerParameter.Dispose();

            _licenseStatisticGroup = null;

            StatisticListViewModel = null;

            _PersistenceModel = null;

            // Disposed last, after everything that could set or reset the event has been released.
            _StatisticListViewModelLoaded.Dispose();
        }

        /// <summary>
        /// Data is not initialized until any statistic is found.
        /// If there isn't any statistic or parameters, statistic list isn't initialized.
        /// If it was, Loaded event would not be reset, and this flag is bogus
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Holds the current WatchedStatisticList; its IsWatching state is what the query handlers
        /// check before pausing or resuming.
        /// </summary>
        private WatchedStatisticGroupCollection _watchedStatisticGroupCollection;

        private StatisticGroup _licenseStatisticGroup;
        private Session _Session;
        private LicenseStatistics_PersistenceModel _PersistenceModel;
        /// <summary>
        /// Null until InitializeLicenseParameterProvider succeeds, and again after deinitialization
        /// or hibernation; UpdatePersistenceModel treats null as not ready.
        /// </summary>
        private IParameterProvider _licenseParameterProvider;
        private List<ContextMenuCommand> _contextMenuCommands;

        private readonly StatisticColumnWidths _statisticColumnWidths;

        ColumnSortDirectionAndIndex _sortDirectionAndIndex;

        readonly ICursorOwner _cursorOwner;

        WatchedStatisticList _WatchedStatisticList;

        StatisticParameterChainedCollection _ViewParametersCollection;

        StatisticParameter _ServerParameter;
        StatisticParameter _LicenseTypeParameter;

        /// <summary>
        /// Starts unset. StatisticListViewModelInitialized sets it, Deinitialize resets it, and
        /// InitializeParameters waits on it.
        /// </summary>
        readonly ManualResetEvent _StatisticListViewModelLoaded = new ManualResetEvent(false);
    }

}

/*
 * View model for a system statistics chart view. It keeps the chart options, a lazily loaded list
 * of system-status statistic groups, and the context menu commands whose toggles are bound to
 * those options. It starts or stops a statistic watcher service for the chart's data model as the
 * session connection goes up or down. It opens a selection dialog that replaces the chart data
 * model when the chosen statistics change. It saves and restores chart options through a
 * persistence model: Hydrate loads that model, InitializeViewModel applies it and subscribes to
 * connection events, and Dispose unsubscribes and stops watching.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Data;

using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.Client.Common.Threading;
using PELMEDEX.Client.Resources.Supervisor.SupervisorGeneric;
using PELMEDEX.Components;
using PELMEDEX.Documentation;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.Statistics.UI.Charts;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.Alerts;
using PELMEDEX.Statistics.UI.Controls.Wizard;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.AlertService;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Supervisor.Common.Module;
using PELMEDEX.Supervisor.Common.Module.CommonDialogs;
using PELMEDEX.Supervisor.SystemStats.Module.Properties;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatsHelpers;
using PELMEDEX.Windows.Controls.Dialog;

namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView
{
    /// <summary>
    /// Raises PropertyChanged only from the ChartOptions and ContextMenuCommands setters;
    /// IsConnected and StatisticGroups changes are not announced.
    /// </summary>
    internal class SystemStatisticsGraph_ViewModel : INotifyPropertyChanged, ISupervisorViewModel, IDisposable
    {
        #region Private Fields

        private SystemStatisticsGraph_PersistenceModel _PersistenceModel;
        private ChartOptions _ChartOptions;
        /// <summary>
        /// True only between a successful StartWatchingStatistics and the next
        /// StopWatchingStatistics; both methods test it so repeated calls do nothing.
        /// </summary>
        private bool _StatisticsWatched;
        /// <summary>
        /// Captured once at construction; the IsConnected setter posts its start/stop work here, so
        /// the constructor must run on a thread that has a current synchronization context.
        /// </summary>
        private readonly SynchronizationContext _Context;
        /// <summary>
        /// Filled on first read of StatisticGroups; may be null until then.
        /// </summary>
        private ItemStateList<StatisticGroup, StatisticVisibility> _StatisticGroups;
        private List<ContextMenuCommand> _ContextMenuCommands;
        private StatisticWatcherService _StatisticWatcherService;
        private bool _IsConnected;
        /// <summary>
        /// Kept only so Dispose can detach the connection handler added in InitializeViewModel.
        /// </summary>
        private Session _Session;

        #endregion

        public SystemStatisticsGraph_ViewModel()
        {
            _StatisticWatcherService = IoCStatistic.Resolve<StatisticWatcherService>();
            _Context = SynchronizationContext.Current;
            // The options must exist before CreateCommands runs, because every menu binding uses
            // this instance as its source.
            _ChartOptions = new ChartOptions {DialogHelpButtonActionFactory = () => new HelpButtonAction(HelpIds.ChartOptionsDialog) };
            
            // The bindings made here hold the ChartOptions instance current at this moment.
            CreateCommands();
        }

        public ChartOptions ChartOptions
        {
            get { return _ChartOptions; }
            // Same reference is a no-op; otherwise the old options are disposed before the new
            // ones are stored, so a caller must not keep using an instance it replaced. Setting
            // null, as Dispose does, disposes and still raises the change.
            set
            {
                if (ReferenceEquals(value, _ChartOptions))
                {
                    return;
                }

                if (_ChartOptions != null)
                {
                    _ChartOptions.Dispose();
                }

                _ChartOptions = value;
                OnPropertyChanged("ChartOptions");
            }
        }

        private SystemStatisticsGraph_PersistenceModel PersistenceModel
        {
            // Created on first access, so the getter never returns null.
            get { return _PersistenceModel ?? (_PersistenceModel = new SystemStatisticsGraph_PersistenceModel()); }
            set
            {
                if (ReferenceEquals(_PersistenceModel, value))
                {
                    return;
                }
                _PersistenceModel = value;
            }
        }
        public StatisticParameterChainedCollection ViewParametersCollection 
        {
            // Always null for this view.
            get { return null; }
        }

        public void StopWatchingStatistics()
        {
            // Uses the current chart data model, so it must run while _ChartOptions is still set.
            if (_StatisticsWatched)
            {
                _StatisticWatcherService.StopWatchingStatistics(_ChartOptions.ChartDataModel);
                _StatisticsWatched = false;
            }
        }

        public void StartWatchingStatistics()
        {
            // When already watching, or when the options, data model or service is missing, it
            // returns without setting the flag, so a later call can retry.
            if (_StatisticsWatched)
            {
                return;
            }

            if (_ChartOptions == null || _ChartOptions.ChartDataModel == null || _StatisticWatcherService == null)
            {
                return;
            }

            _StatisticWatcherService.StartWatchingStatistics(_ChartOptions.ChartDataModel);
            _StatisticsWatched = true;
        }

        public ItemStateList<StatisticGroup, StatisticVisibility> StatisticGroups
        {
            // Loads the groups on first read and caches them; after Dispose sets them to null, the
            // next read loads a fresh list.
            get { return _StatisticGroups ?? (_StatisticGroups = LoadStatisticGroups()); }
            private set
            {
                // The previous list is cleared before the reference is replaced.
                if (_StatisticGroups != null)
                {
                    _StatisticGroups.Clear();
                }

                _StatisticGroups = value;
            }
        }

        private static ItemStateList<StatisticGroup, StatisticVisibility> LoadStatisticGroups()
        {
            // Only numeric statistics from categories whose Id contains
            // MyStatisticGroups.SystemStatusGroups are taken; each group is added first as
            // Visible.
            var availableStatisticGroups = new ItemStateList<StatisticGroup, StatisticVisibility>();
            
            availableStatisticGroups.AddRange(
                StatisticGroupFactory.CreateStatisticGroups(
                    statisticCategory => statisticCategory.Id.Contains(MyStatisticGroups.SystemStatusGroups),
                    StatisticGroupFactoryStatDefinitionFilter.OnlyNumericStats
                    ),
                StatisticVisibility.Visible);

            // All categories will be pulled into the foreground and be available for use.
            availableStatisticGroups.ModifyItemStates(group => StatisticVisibility.Available);

            // Set at least one category to visible to make sure the StatGroups are shown
            StatisticGroupFactory.SetVisibilityForGroups(availableStatisticGroups, StatisticVisibility.Available);
            
            // The returned list is never null, though it may hold no groups.
            return availableStatisticGroups;
        }

        public IEnumerable<ContextMenuCommand> ContextMenuCommands
        {
            get { return _ContextMenuCommands; }
            // Each old command is disposed and the list dropped first. A null value stops there
            // without raising PropertyChanged; a non-null sequence is copied with ToList, so later
            // changes to the caller's sequence do not reach the menu.
            set
            {
                if (ReferenceEquals(value, _ContextMenuCommands))
                {
                    return;
                }

                if (_ContextMenuCommands != null)
                {
                    foreach (var contextMenuCommand in _ContextMenuCommands)
                    {
                        contextMenuCommand.Dispose();
                    }

                    _ContextMenuCommands.Clear();
                    _ContextMenuCommands = null;
                }

                if (value == null) return;

                _ContextMenuCommands = value.ToList();
                OnPropertyChanged("ContextMenuCommands");
            }
        }

        private void CreateCommands()
        {
            var commandList = new List<ContextMenuCommand>();

            // The two alert entries share one handler and enable check, but their visibility
            // providers return opposite values, so exactly one is visible for a given
            // AllowAlertProgramming setting.
            commandList.Add(new ContextMenuCommand(new SupervisorCommand(OpenEditAlertsDialog, CanOpenEditAlertsDialog, ViewAlerts, Resources.ViewAlerts, Alert.BitmapSource16, Resources.ViewAlertsTooltip)));
            commandList.Add(new ContextMenuCommand(new SupervisorCommand(OpenEditAlertsDialog, CanOpenEditAlertsDialog, IsVisible, Resources.EditAlerts, Alert.BitmapSource16, Resources.EditAlertsTooltip)));
            commandList.Add(new ContextMenuCommand(new SupervisorCommand(o => OpenStatisticSelectionDialog(), o => true, () => Visibility.Visible, Resources.OpenStatisticSelectionDialog, null, Resources.OpenStatisticSelectionDialogTooltip)));

            // SaveChartOptions is passed as the dialog callback so the persistence model is
            // refreshed from the options when the dialog invokes it.
            commandList.Add(new ContextMenuCommand(new SupervisorCommand(
                o => _ChartOptions.OpenChartOptionsDialog(SaveChartOptions),
                o => true,
                () => Visibility.Visible,
                Resources.OpenChartOptionsDialog,
                null,
                Resources.OpenChartOptionsDialogTooltip
            )));

            // Parameterless entries like this one are placed between the menu groups.
            commandList.Add(new ContextMenuCommand());

            // The execute action is empty; the check state moves only through the TwoWay binding
            // of IsChecked to ChartOptions.ShowLabels.
            var showLabelsCommand = new SupervisorToggleCommand(o => { }, o => true, Resources.ShowLabels, null, Resources.ShowLabelsTooltip);
            BindingOperations.SetBinding(showLabelsCommand, SupervisorToggleCommand.IsCheckedProperty, new Binding { Source = ChartOptions, Path = new PropertyPath("ShowLabels"), Mode = BindingMode.TwoWay });
            commandList.Add(new ContextMenuCommand(showLabelsCommand));

            commandList.Add(new ContextMenuCommand());

            {
                // Each chart-type item is a toggle bound TwoWay to one boolean on ChartOptions, so
                // the options decide which item appears checked.
                var graphTypeCommand = new ContextMenuCommand(Resources.GraphType, new[]{
                    CheckableMenuItem(Resources.ColumnChart, new Binding("IsVerticalBar") { Source = ChartOptions }),
                    CheckableMenuItem(Resources.BarChart, new Binding("IsHorizontalBar") { Source = ChartOptions }),
                    new ContextMenuCommand(),
                    CheckableMenuItem(Resources.LineChart5Min, new Binding("IsLine5Minutes") { Source = ChartOptions }),
                    CheckableMenuItem(Resources.LineChart30Min, new Binding("IsLine30Minutes") { Source = ChartOptions }),
                    CheckableMenuItem(Resources.LineChart4Hour, new Binding("IsLine4Hours") { Source = ChartOptions }),
                    CheckableMenuItem(Resources.LineChart8Hour, new Binding("IsLine8Hours") { Source = ChartOptions }),
                    CheckableMenuItem(Resources.LineChart24Hour, new Binding("IsLine24Hours") { Source = ChartOptions })
                });


                commandList.Add(graphTypeCommand);
            }

            commandList.Add(new ContextMenuCommand());

            var showLegendCommand = new SupervisorToggleCommand(o => { }, o => true, Resources.ShowLegend, null, Resources.ShowLegendTooltip);
            // The legend sub-options can execute only while showLegendCommand is checked, that is
            // while ChartOptions.ShowLegend is true.
            var showValuesCommand = new SupervisorToggleCommand(o => { }, o => showLegendCommand.IsChecked, Resources.LegendShowValues, null, Resources.LegendShowValuesTooltip);
            var positionBottomCommand = new SupervisorToggleCommand(o => { }, o => showLegendCommand.IsChecked, Resources.LegendPositionBottom, null, Resources.LegendPositionBottomTooltip);
            var positionLeftCommand = new SupervisorToggleCommand(o => { }, o => showLegendCommand.IsChecked, Resources.LegendPositionLeft, null, Resources.LegendPositionLeftTooltip);
            var positionRightCommand = new SupervisorToggleCommand(o => { }, o => showLegendCommand.IsChecked, Resources.LegendPositionRight, null, Resources.LegendPositionRightTooltip);

            BindingOperations.SetBinding(showLegendCommand, SupervisorToggleCommand.IsCheckedProperty, new Binding { Source = ChartOptions, Path = new PropertyPath("ShowLegend"), Mode = BindingMode.TwoWay });
            BindingOperations.SetBinding(showValuesCommand, SupervisorToggleCommand.IsCheckedProperty, new Binding { Source = ChartOptions, Path = new PropertyPath("ShowValues"), Mode = BindingMode.TwoWay });
            BindingOperations.SetBinding(positionBottomCommand, SupervisorToggleCommand.IsCheckedProperty, new Binding { Source = ChartOptions, Path = new PropertyPath("IsLegendPositionBottom"), Mode = BindingMode.TwoWay });
            BindingOperations.SetBinding(positionLeftCommand, SupervisorToggleCommand.IsCheckedProperty, new Binding { Source = ChartOptions, Path = new PropertyPath("IsLegendPositionLeft"), Mode = BindingMode.TwoWay });
            BindingOperations.SetBinding(positionRightCommand, SupervisorToggleCommand.IsCheckedProperty, new Binding { Source = ChartOptions, Path = new PropertyPath("IsLegendPositionRight"), Mode = BindingMode.TwoWay });

            commandList.Add(
                new ContextMenuCommand(Resources.Legend, new[]
                    {
                        new ContextMenuCommand(showLegendCommand), 
                        new ContextMenuCommand(showValuesCommand), 
                        new ContextMenuCommand(), 
                        new ContextMenuCommand(positionBottomCommand), 
                        new ContextMenuCommand(positionLeftCommand), 
                        new ContextMenuCommand(positionRightCommand)
                    }));

            IInformationService infoService;
            // The information service is optional; its commands are appended only when the root
            // container can resolve one.
            if (ComponentContainerLocator.RootComponentContainer.TryResolve(out infoService))
            {
                infoService.AppendInformationCommand(commandList);
            }

            // Assigned through the property so the list is copied and PropertyChanged is raised.
            ContextMenuCommands = commandList;
        }

        private static Visibility ViewAlerts()
        {
            // Permissions are resolved on every evaluation, so the answer follows the current
            // AllowAlertProgramming value; not allowed gives Visible here.
            if (!ComponentContainerLocator.RootComponentContainer.Resolve<IAlertPermissions>().AllowAlertProgramming)
            {
                return Visibility.Visible;    
            }
            return Visibility.Collapsed;
        }


        private static Visibility IsVisible()
        {
            // The opposite of ViewAlerts: visible only when alert programming is allowed.
            if (!ComponentContainerLocator.RootComponentContainer.Resolve<IAlertPermissions>().AllowAlertProgramming)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;  
        }

        private static ContextMenuCommand CheckableMenuItem(string header, Binding checkBinding)
        {
            Guard.ArgumentNotNull(checkBinding, "Binding must not be null!");
            Guard.ArgumentNotNullOrEmptyString(header, "Header must be a valid string!");

            // Mutates the caller's binding to TwoWay, so clicks write back to the ChartOptions
            // property named in it.
            checkBinding.Mode = BindingMode.TwoWay;

            var supervisorCommand = new SupervisorToggleCommand(o => { }, o => true, header);

            BindingOperations.SetBinding(supervisorCommand, SupervisorToggleCommand.IsCheckedProperty, checkBinding);

            return new ContextMenuCommand { MenuHeader = header, SupervisorCommand = supervisorCommand };
        }




        /// <summary>
        /// Returns true only when the dialog ends with OK and the ordered visible-statistic list
        /// differs from before. On such a change it builds a new chart data model and, when
        /// connected and watching, moves watching to the new model.
        /// </summary>
        public bool OpenStatisticSelectionDialog()
        {
            var accepted = false;
            PageHostViewModel viewModel = null;
            PageHost dialog = null;

            // The first group with any visible statistic is passed as the initial group; null when
            // none has one.
            var firstVisibleStatisticGroup = StatisticGroups.AllItems.FirstOrDefault(sg => sg.VisibleStatisticsCount > 0);
            var statisticGroupsSelectionViewModel = new StatisticGroupsSelectionViewModel(StatisticGroups, firstVisibleStatisticGroup);
            // Snapshot taken before the dialog so the result can be compared after ApplyChanges.
            var oldOrderedStatistics = getSelectedStatisticsInOrder();

            try
            {
                // The warning carries the maximum allowed count and a message formatted with that
                // number; the selection view model feeds it the current selected count.
                var maximumItemsExceededWarning = new ItemMaximumExceededWarning(SystemStatsServerParameters.MaximumStatisticsInSystemGraphView, new System.Text.StringBuilder().AppendFormat(Resources.MaximumStatisticsInViewExceededMessage, SystemStatsServerParameters.MaximumStatisticsInSystemGraphView).ToString());
                maximumItemsExceededWarning.AddCountContributor(statisticGroupsSelectionViewModel.CountContributor);

                viewModel = new PageHostViewModel { Page = new StatisticGroupsSelectionWizardPage { StatisticGroupsSelectionViewModel = statisticGroupsSelectionViewModel }, AdditionalContent = maximumItemsExceededWarning, HelpButtonActionFactory = () => new HelpButtonAction(HelpIds.SystemStatisticsSelectionDialog) };
                dialog = new PageHost(viewModel) { Title = Resources.SystemStatisticsView, DialogWindowButtons = DialogWindowButtons.OKCancel, Width = 900, Height = 600 };

                // Aggregate discards its seed and earlier results and yields only the last page's
                // CanContinue; with the single page passed below that is the page's own value. It
                // must also hold that the count does not exceed the maximum, e.g. a maximum of 20
                // and 21 selected disables finishing.
                Func<IEnumerable<WizardPage>, bool> finishedCheck =
                    (pages) =>
                    pages.Aggregate(false, (current, wizardPage) => wizardPage.CanContinue)
                    && !(maximumItemsExceededWarning.SelectedItemsCount > maximumItemsExceededWarning.MaximumItemsCount);

                // The finish-button check lives only for the duration of the modal dialog.
                using (
                    new CanEnableFinishButton(viewModel,
                                              new List<WizardPage>
                                                  {
                                                      viewModel.Page
                                                  }, finishedCheck))
                {
                    dialog.ShowModalDialog();
                }

                // "accepted" is true when the dialog ended with success (OK). It
                // is also the method's return value, so true means the selection was accepted and
                // changed something.
                accepted = DialogResultCheck.Success(viewModel.DialogResult);

                // Changes are applied to StatisticGroups first, then the group states are
                // recomputed, so the new ordered list reflects the dialog's selection.
                if (accepted)
                {
                    // --- OK --------------------------------------------
                    statisticGroupsSelectionViewModel.ApplyChanges();
                    FixStatisticGroupVisibility();

                    var newOrderedStatistics = getSelectedStatisticsInOrder();

                    var statisticSelectionChanges = calculateStatisticChanges(oldOrderedStatistics, newOrderedStatistics);
                    switch (statisticSelectionChanges)
                    {
                        case StatisticSelectionChanges.NoChanges:
                            // An accepted dialog that changed nothing reports false to the caller.
                            accepted = false;
                            break;

                        case StatisticSelectionChanges.DifferentStatistics:
                        case StatisticSelectionChanges.DifferentOrder:

                            var oldModel = _ChartOptions.ChartDataModel;
                            // The new model is built from the new statistic order plus the current
                            // model; the old model is kept for stopping its watch.
                            var newModel = new ChartDataModel(newOrderedStatistics, _ChartOptions.ChartDataModel);

                            // Watching is moved only when both connected and already watching; the
                            // new model is started before the old one is stopped, and
                            // _StatisticsWatched stays true.
                            if (IsConnected && _StatisticsWatched)
                            {
                                _StatisticWatcherService.StartWatchingStatistics(newModel);
                                _StatisticWatcherService.StopWatchingStatistics(oldModel);
                            }

                            _ChartOptions.ChartDataModel = newModel;

                            break;
                    }
                }                           
            }
            catch (Exception ex)
            {
                // Exceptions are traced and swallowed; accepted keeps whatever value it had when
                // the exception occurred.
                TraceTopics.SystemModule.exception(ex);
            }
            finally
            {
                // Each object is disposed only if it was created; the selection view model always
                // exists by this point.
                if (viewModel != null)
                {
                    viewModel.Dispose();
                }
                if (dialog != null)
                {
                    dialog.Dispose();
                }
                statisticGroupsSelectionViewModel.Dispose();
            }

            return accepted;
        }

        private enum StatisticSelectionChanges
        {
            NoChanges,
            DifferentOrder,
            DifferentStatistics
        }

        /// <summary>
        /// Different counts give DifferentStatistics. With equal counts, any position holding a
        /// different reference gives DifferentOrder even if the sets differ, e.g. [A,B] against
        /// [A,C]; the caller treats both results alike.
        /// </summary>
        private static StatisticSelectionChanges calculateStatisticChanges(IEnumerable<Statistic> oldStatistics, IEnumerable<Statistic> statistics)
        {
            var oldStatisticsCount = oldStatistics.Count();
            var newStatisticsCount = statistics.Count();

            if ((oldStatisticsCount != newStatisticsCount))
                return StatisticSelectionChanges.DifferentStatistics;

            for (var i = 0; i < newStatisticsCount; i++)
            {
                if (!ReferenceEquals(oldStatistics.ElementAt(i), statistics.ElementAt(i)))
                    return StatisticSelectionChanges.DifferentOrder;
            }

            return StatisticSelectionChanges.NoChanges;
        }

        private IEnumerable<Statistic> getSelectedStatisticsInOrder()
        {
            var statistics = new List<Statistic>();
            // Visible statistics are gathered group by group in list order, so the order of groups
            // and of items within them defines the chart order.
            StatisticGroups.ForEach(statisticGroup => statistics.AddRange(statisticGroup[StatisticVisibility.Visible]));

            return statistics;
        }

        private static bool CanOpenEditAlertsDialog(object arg)
        {
            // The alert commands are enabled only when their parameter is a WatchedStatistic.
            return (arg is WatchedStatistic);
        }

        public void OpenEditAlertsDialog(object arg)
        {
            Statistic firstSelectedStatistic = null;
            
            // Any other argument leaves the preselected statistic null.
            var ws = arg as WatchedStatistic;
            if (ws != null)
            {
                firstSelectedStatistic = ws.Statistic;
            }

            // Does nothing when no IEditAlerts2 service is returned.
            var editAlerts = ServicesManager.Get<IEditAlerts2>();
            if (editAlerts != null)
            {
                editAlerts.EditAlerts(StatisticGroups, firstSelectedStatistic);
            }
        }

        private void ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            using (TraceTopics.SystemModule.scope(I3Trace.TraceLevel_Status, "Connection state changed to {}, reason {}", e.State, e.Reason))
            {
                // Any state other than Up counts as disconnected; the trace scope records the
                // state and reason.
                IsConnected = (e.State == ConnectionState.Up);
            }
        }

        private void FixStatisticGroupVisibility()
        {
            // Reads the field directly, so the groups must already be loaded, as they are in
            // OpenStatisticSelectionDialog. Groups with at least one visible statistic become
            // Visible, all others Available.
            _StatisticGroups.ModifyItemStates(statGroup => statGroup.VisibleStatisticsCount > 0 ? StatisticVisibility.Visible : StatisticVisibility.Available);
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string property)
        {
            // Copied to a local so a handler removed on another thread between the check and the
            // call cannot leave a null delegate.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion

        public bool IsConnected
        {
            get { return _IsConnected; }
            set{
                // The field changes at once on the calling thread, but starting or stopping is
                // posted to the captured context. The posted action rechecks _StatisticsWatched
                // when it runs, so a redundant start or stop is skipped.
                if (value == _IsConnected)
                    return;
                _IsConnected = value;
                _Context.Post(o =>
                {
                    if (value && !_StatisticsWatched)
                    {
                        StartWatchingStatistics();
                    }
                    else if (_StatisticsWatched && !value)
                    {
                        StopWatchingStatistics();
                    }
                }, null);
            }
        }

        private void SaveChartOptions()
        {
            // Copies the current options and group state into the persistence model, creating the
            // model if needed.
            PersistenceModel.FromChartOptions(_ChartOptions, StatisticGroups);
        }

        private void ReadChartOptions()
        {
            // Nothing is applied unless Hydrate or GetPersistenceData has marked the persisted
            // data valid.
            if (!PersistenceModel.PersistedDataValid)
            {
                return;
            }

            // Persisted options are applied only while the chart type is still None, so
            // options already chosen are not overwritten.
            if (ChartOptions.ChartType == ChartType.None)
            {
                PersistenceModel.ToChartOptions(ChartOptions, StatisticGroups);
                PersistenceModel.UpdateStatisticGroups(StatisticGroups);
            }
        }

        #region ISupervisorViewModel Members

        public void GetPersistenceData(List<SerializedType> serializedData)
        {
            // Options are saved first, then the group selection; the data is marked valid before
            // serializing so a later Hydrate of this data can use it.
            SaveChartOptions();
            PersistenceModel.FromStatisticGroups(StatisticGroups);
            PersistenceModel.PersistedDataValid = true;
            // The field is non-null here because the PersistenceModel getter above created it if
            // needed.
            serializedData.Add(SerializerMap.SerializeType(_PersistenceModel));
        }

        public IHydrationResult Hydrate(List<SerializedType> serializedData)
        {
            var verifyingResult = new HydrationVerifying();
            // The Result of the returned object is set inside the action given to
            // AsyncWrapper.Current.Execute.
            AsyncWrapper.Current.Execute(() =>
            {
                if (serializedData != null)
                {
                    // Null input keeps the existing or lazily created model.
                    PersistenceModel = SerializerMap.DeserializeType<SystemStatisticsGraph_PersistenceModel>(serializedData);
                }

                // A model with no visible statistics fails without changing PersistedDataValid.
                if (PersistenceModel.VisibleStatisticCount == 0)
                {
                    verifyingResult.Result = HydrationVerifying.HydrationVerificationResult.Failed;
                    return;
                }

                // Only data that passes VerifyPersistenceData is marked valid and later used by
                // ReadChartOptions.
                PersistenceModel.PersistedDataValid = PersistenceModel.VerifyPersistenceData();
                verifyingResult.Result = PersistenceModel.PersistedDataValid
                                         ? HydrationVerifying.HydrationVerificationResult.Success
                                         : HydrationVerifying.HydrationVerificationResult.Failed;

            });

            return verifyingResult;
        }


        public void InitializeViewModel(Session session)
        {
            try
            {
                Guard.ArgumentNotNull(session, "session");
                _Session = session;
                
                // Persisted options are applied before the connection is checked, so watching
                // starts with the restored data model.
                ReadChartOptions();
                
                // Setting IsConnected here posts the initial start when the session is already up;
                // the handler then follows later changes.
                IsConnected = (_Session.ConnectionState == ConnectionState.Up);
                _Session.ConnectionStateChanged += ConnectionStateChanged;
            }
            catch (Exception e)
            {
                // Any failure, including a null session rejected by the guard, goes to the
                // critical exception handler instead of the caller.
                Initializer.MainThreadExceptionHandlerDisplayCriticalException(e);
            }
        }

        public bool OpenNewViewWizard()
        {
            var result = OpenStatisticSelectionDialog();
            if (result)
            {
                // A new view switches to a line chart only when the selection was accepted and
                // changed.
                _ChartOptions.ChartType = ChartType.Line;
            }

            return result;
        }

        public bool IsHibernated { get; set; }

        public void Dispose()
        {
            // Disposes the menu commands first, then detaches from the session.
            ContextMenuCommands = null;
            if (_Session != null)
            {
                _Session.ConnectionStateChanged -= ConnectionStateChanged;
            }

            // Must precede clearing ChartOptions, because stopping reads the data model from the
            // current options.
            StopWatchingStatistics();
            StatisticGroups = null;
            // Disposes the options through the property setter, which also raises PropertyChanged.
            ChartOptions = null;
            _PersistenceModel = null;
        }

        #endregion
    }
}

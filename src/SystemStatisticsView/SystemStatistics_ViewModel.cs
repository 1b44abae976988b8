/*
 * Presents system-level statistics as a supervisor view: loads the system statistic groups, tracks
 * which are visible, and watches the statistics of the visible ones. A watch monitor, created in
 * the constructor and fed hibernation and initialization flags, calls WatchDelegateFunction to
 * start or stop watching. On start, saved visibility is reapplied if the persisted data verified,
 * otherwise everything is shown, and a watched collection is built from the visible groups and
 * started. Context-menu commands edit alerts, remove a statistic or category, or open a selection
 * dialog whose result replaces the watched collection. Hydrate and GetPersistenceData move
 * visibility settings in and out of serialized data, and Dispose tears down the monitor, groups
 * and watched collection.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using PELMEDEX.Cafe.Interface;
using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.Client.Common.Threading;
using PELMEDEX.Components;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.IceLib.Statistics;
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
using PELMEDEX.Windows.Controls.Dialog;

using Resources = PELMEDEX.Client.Resources.Supervisor.SupervisorGeneric;
using ModuleResources = PELMEDEX.Supervisor.SystemStats.Module.Properties.Resources;

#endregion

namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView
{
    /// <summary>
    /// Owns the watch monitor and the watched group collection, and disposes both in Dispose.
    /// </summary>
    internal class SystemStatistics_ViewModel: INotifyPropertyChanged, ISupervisorViewModel, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Null until StatisticGroups is first read, which loads it from the factory; Dispose sets
        /// it back to null.
        /// </summary>
        private ItemStateList<StatisticGroup, StatisticVisibility> _StatisticGroups;
        /// <summary>
        /// Set only by StartWatchingStatistics and StopWatchingStatistics, so a stop request from
        /// the monitor is ignored when no start has happened.
        /// </summary>
        private bool _StatisticsWatched;
        /// <summary>
        /// Created lazily with PersistedDataValid false, or replaced by Hydrate with deserialized
        /// data.
        /// </summary>
        private SystemStatistics_PersistenceModel _PersistenceModel;
        /// <summary>
        /// Receives the initialization and hibernation flags and calls WatchDelegateFunction with
        /// true or false to start or stop watching.
        /// </summary>
        private readonly SystemStatisticsWatchMonitor _WatchMonitor;
        private bool _IsHibernated;
        /// <summary>
        /// Filled once by CreateCommands and handed out as-is by ContextMenuCommands; cleared in
        /// Dispose.
        /// </summary>
        private readonly List<ContextMenuCommand> _ContextMenuCommands = new List<ContextMenuCommand>();
        /// <summary>
        /// Starts empty rather than null, so stopping, disposing or reading WatchedStatisticGroups
        /// works before any collection has been built.
        /// </summary>
        private WatchedStatisticGroupCollection _WatchedStatisticGroupCollection = new WatchedStatisticGroupCollection();

        #endregion

        #region Constructors

        public SystemStatistics_ViewModel()
        {
            // If an information service is registered, CreateCommands also lets it append its own
            // entries to the menu list.
            CreateCommands();

            // Nothing is watched yet; watching starts only when the monitor invokes
            // WatchDelegateFunction(true).
            _WatchMonitor = new SystemStatisticsWatchMonitor(WatchDelegateFunction);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns null to always use the default parameters for the statistic.
        /// </summary>
        public StatisticParameterChainedCollection ViewParametersCollection
        {
            get { return null; }
        }


        public ItemStateList<StatisticGroup, StatisticVisibility> StatisticGroups
        {
            // The first read from any caller (monitor callback, menu command, persistence)
            // triggers the factory load.
            get { return _StatisticGroups ?? (_StatisticGroups = LoadStatisticGroups()); }
            private set
            {
                // The old list is cleared before being replaced; Dispose assigns null, so a later
                // read would load the groups again.
                if (_StatisticGroups != null)
                    _StatisticGroups.Clear();
                _StatisticGroups = value;
            }
        }

        private WatchedStatisticGroupCollection WatchedStatisticGroupCollection
        {
            get { return _WatchedStatisticGroupCollection; }
            set
            {
                // Reference comparison avoids a change notification when the same collection is
                // assigned again.
                if (value == _WatchedStatisticGroupCollection)
                    return;

                _WatchedStatisticGroupCollection = value;
                // Raises the name of the public property, since that is the one bound to, not this
                // private one.
                OnPropertyChanged("WatchedStatisticGroups");
            }
        }

        public IEnumerable<WatchedStatisticGroup> WatchedStatisticGroups
        {
            get
            {
                // Each call builds a new list, so callers can iterate it while the underlying
                // collection gains or loses groups.
                var watchedStatisticGroups = new List<WatchedStatisticGroup>();
                // The collection is null only after Dispose, in which case an empty list is
                // returned.
                if (WatchedStatisticGroupCollection == null)
                    return watchedStatisticGroups;

                // The "as" cast turns any element that is not a WatchedStatisticGroup into a null
                // entry instead of throwing.
                watchedStatisticGroups.AddRange(WatchedStatisticGroupCollection.Select(watchedStatisticGroup => watchedStatisticGroup as WatchedStatisticGroup));
                return watchedStatisticGroups;
            }
        }

        private SystemStatistics_PersistenceModel PersistenceModel
        {
            // The default model reports invalid persisted data, so WatchDelegateFunction falls
            // back to making every group and statistic visible.
            get { return _PersistenceModel ?? (_PersistenceModel = new SystemStatistics_PersistenceModel {PersistedDataValid = false}); }
            set
            {
                if (_PersistenceModel == value)
                    return;

                _PersistenceModel = value;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Builds a new collection from the visible groups and assigns it; starting it is left to
        /// the caller, as in WatchDelegateFunction.
        /// </summary>
        internal void UpdateWatchedStatisticGroups()
        {
            using (TraceTopics.SystemModule.scope("Updating watched statistic groups"))
            {
                WatchedStatisticGroupCollection = BuildWatchedStatisticGroups(StatisticGroups[StatisticVisibility.Visible]);
            }
        }

        private static WatchedStatisticGroupCollection BuildWatchedStatisticGroups(IEnumerable<StatisticGroup> statisticGroups)
        {
            using (TraceTopics.SystemModule.scope("Buiding watched statistic groups"))
            {
                var watchedStatisticGroups = new WatchedStatisticGroupCollection();
                // Groups with no visible statistics are skipped; for example, visible groups with
                // 2, 0 and 5 visible statistics give two watched groups. The query runs once, in
                // the foreach below.
                IEnumerable<WatchedStatisticGroup> groups = statisticGroups.Where(statisticGroup => statisticGroup.VisibleStatisticsCount != 0)
                                                                           .Select(statisticGroup => new WatchedStatisticGroup(statisticGroup));
                foreach (var group in groups)
                {
                    watchedStatisticGroups.Add(group);
                }
                return watchedStatisticGroups;
            }
        }

        #endregion

        #region ISupervisorView Implementation

        #region Context Menu

        /// <summary>
        /// Returns the same list instance every time, so entries appended by the information
        /// service appear here too.
        /// </summary>
        public IEnumerable<ContextMenuCommand> ContextMenuCommands
        {
            get { return _ContextMenuCommands; }
        }

        #endregion

        #region Context Menu Helpers

        private void StartWatchingStatistics()
        {
            WatchedStatisticGroupCollection.StartWatching();
            _StatisticsWatched = true;
        }

        private void StopWatchingStatistics()
        {
            WatchedStatisticGroupCollection.StopWatching();
            _StatisticsWatched = false;
        }

        /// <summary>
        /// Returns an empty list when the factory yields no groups, so a view with no matching
        /// categories watches nothing.
        /// </summary>
        private static ItemStateList<StatisticGroup, StatisticVisibility> LoadStatisticGroups()
        {
            var states = new ItemStateList<StatisticGroup, StatisticVisibility>();
            // Only categories whose Id contains "PELMEDEX.System" are included; when none match,
            // an empty list is returned and nothing is watched.
            var groups = StatisticGroupFactory.CreateStatisticGroups(statisticCategory => statisticCategory.Id.Contains(MyStatisticGroups.SystemStatusGroups));
            // Count() runs the factory's sequence once just to test for emptiness before it is
            // enumerated again below.
            if (groups.Count() > 0)
            {
                // Every group is added as Visible, then forced Visible again and passed to the
                // factory so group-level visibility matches the list states.
                states.AddRange(groups, StatisticVisibility.Visible);
                states.ModifyItemStates((group => StatisticVisibility.Visible));
                StatisticGroupFactory.SetVisibilityForGroups(states, StatisticVisibility.Visible);
            }
            return states;
        }

        private void CreateCommands()
        {
            // Alert entries share the same action and enable check and differ only in visibility:
            // "View alerts" shows when alert programming is not allowed, "Edit alerts" when it is,
            // so exactly one appears.
            _ContextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(OpenEditAlertsDialog, CanOpenEditAlertsDialog,
                                                                                  ViewAlerts, ModuleResources.ViewAlerts,
                                                                                  Resources.Alert.BitmapSource16,
                                                                                  ModuleResources.ViewAlertsTooltip)));
            _ContextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(OpenEditAlertsDialog, CanOpenEditAlertsDialog,
                                                                                  IsVisible, ModuleResources.EditAlerts,
                                                                                  Resources.Alert.BitmapSource16,
                                                                                  ModuleResources.EditAlertsTooltip)));

            // Entry defined only by a visibility function that always returns Visible.
            _ContextMenuCommands.Add(new ContextMenuCommand(() => Visibility.Visible));

            // The two removal commands are not added on their own; they become the children of the
            // labelled entry added below.
            var removeStatisticCategory = new ContextMenuCommand(new SupervisorCommand(
                                                                                       RemoveStatisticCategory, CanRemoveStatisticCategory,
                                                                                       () => Visibility.Visible,
                                                                                       ModuleResources.RemoveCategoryStatistics,
                                                                                       Client.Resources.Supervisor.OptimizerView.OptimizerRemoveCategory.BitmapSource16,
                                                                                       ModuleResources.RemoveCategoryStatisticsTooltip));

            var removeStatistic = new ContextMenuCommand(new SupervisorCommand(RemoveStatistic, CanRemoveStatistic,
                                                                               () => Visibility.Visible,
                                                                               ModuleResources.RemoveStatistic,
                                                                               Resources.DeleteStatistic.BitmapSource16,
                                                                               ModuleResources.RemoveStatisticTooltip));
            _ContextMenuCommands.Add(new ContextMenuCommand(ModuleResources.RemoveCommandLabel, new[] { removeStatisticCategory, removeStatistic }));

            // Always enabled; with no group or statistic selected the dialog opens with no initial
            // group.
            _ContextMenuCommands.Add(new ContextMenuCommand(new SupervisorCommand(AddRemove, CanAddRemove, () => Visibility.Visible,
                                                                                  ModuleResources.OpenStatisticSelectionDialog,
                                                                                  Client.Resources.Generic.Edit.BitmapSource16,
                                                                                  ModuleResources.OpenStatisticSelectionDialogTooltip)));

            IInformationService informationService;
            // TryResolve leaves the menu as built when no information service is registered.
            if (ComponentContainerLocator.RootComponentContainer.TryResolve(out informationService))
            {
                informationService.AppendInformationCommand(_ContextMenuCommands);
            }
        }

        private static bool CanOpenEditAlertsDialog(Object arg)
        {
            // Enabled only for a single watched statistic; a group argument disables both alert
            // entries.
            return arg is WatchedStatistic;
        }

        private void OpenEditAlertsDialog(Object parameter)
        {
            // Stays null when the parameter is not a WatchedStatistic, and the alert service then
            // receives no statistic.
            Statistic statistic = null;
            var watchStat = parameter as WatchedStatistic;
            if (watchStat != null)
            {
                statistic = watchStat.Statistic;
            }

            // When Get returns no service the command does nothing.
            IEditAlerts2 editAlerts = ServicesManager.Get<IEditAlerts2>();
            if (editAlerts != null)
            {
                // Passes the full group list, not just the visible groups.
                editAlerts.EditAlerts(StatisticGroups, statistic);
            }
        }

        private bool CanRemoveStatistic(Object arg)
        {
            var watchedStatistic = arg as WatchedStatistic;

            if (watchedStatistic == null)
                return false;

            WatchedStatisticGroup parentGroup = FindParentGroup(watchedStatistic);
            // Requires more than one visible statistic in the parent group; with exactly one,
            // removal is refused and only category removal can hide it.
            return (parentGroup != null && parentGroup.StatisticGroup.VisibleStatisticsCount > 1);
        }

        private static Visibility ViewAlerts()
        {
            // Inverse of IsVisible below, which drives the "Edit alerts" entry.
            if (!ComponentContainerLocator.RootComponentContainer.Resolve<IAlertPermissions>().AllowAlertProgramming)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        private static Visibility IsVisible()
        {
            if (!ComponentContainerLocator.RootComponentContainer.Resolve<IAlertPermissions>().AllowAlertProgramming)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        private void RemoveStatistic(Object arg)
        {
            var watchedStatistic = arg as WatchedStatistic;

            if (watchedStatistic == null)
                return;

            // The statistic is taken out of its watched group if one holds it; the watcher service
            // is told to stop watching it in either case.
            WatchedStatisticGroup parentGroup = FindParentGroup(watchedStatistic);
            if (parentGroup != null)
                parentGroup.Remove(watchedStatistic);

            IoCStatistic.Resolve<StatisticWatcherService>().StopWatchingStatistics(watchedStatistic);
        }

        private WatchedStatisticGroup FindParentGroup(WatchedStatistic statistic)
        {
            // Linear search over a fresh copy of the groups; returns the first group holding the
            // statistic, or null.
            return WatchedStatisticGroups.FirstOrDefault((group => group.WatchedStatistics.Contains(statistic)));
        }

        private static bool CanRemoveStatisticCategory(Object arg)
        {
            // A statistic counts as selecting its parent category, resolved in
            // GetSelectedGroupFromCommandArg.
            return arg is WatchedStatisticGroup || arg is WatchedStatistic;
        }

        private void RemoveStatisticCategory(Object arg)
        {
            WatchedStatisticGroup watchedStatisticGroup = GetSelectedGroupFromCommandArg(arg);
            // Both the group's state and each of its statistics are set Hidden, so persistence and
            // the selection dialog treat the category as removed.
            StatisticGroups[watchedStatisticGroup.StatisticGroup] = StatisticVisibility.Hidden;
            watchedStatisticGroup.StatisticGroup.ModifyItemStates(stat => StatisticVisibility.Hidden);

            // The collection instance stays the same, so the setter's notification never fires; it
            // is raised explicitly after removal and disposal.
            WatchedStatisticGroupCollection.Remove(watchedStatisticGroup);
            watchedStatisticGroup.Dispose();
            OnPropertyChanged("WatchedStatisticGroups");
        }

        private WatchedStatisticGroup GetSelectedGroupFromCommandArg(Object arg)
        {
            // A group argument is used directly; a statistic is mapped to its parent group;
            // anything else yields null.
            var watchedStatisticGroup = arg as WatchedStatisticGroup;
            if (watchedStatisticGroup == null)
            {
                var watchedStatistic = arg as WatchedStatistic;
                if (watchedStatistic == null)
                    return null;

                watchedStatisticGroup = FindParentGroup(watchedStatistic);
            }
            return watchedStatisticGroup;
        }

        private static bool CanAddRemove(Object arg)
        {
            return true;
        }

        private void AddRemove(Object arg)
        {
            WatchedStatisticGroup initialSelection = GetSelectedGroupFromCommandArg(arg);
            StatisticGroup initialSelectedGroup = null;
            if (initialSelection != null)
            {
                initialSelectedGroup = initialSelection.StatisticGroup;
            }

            // The selection view model is disposed when the dialog work ends, whether or not
            // changes were applied.
            using (var statisticGroupsSelectionVM = new StatisticGroupsSelectionViewModel(StatisticGroups, initialSelectedGroup))
            {
                try
                {
                    var pageHostViewModel = new PageHostViewModel
                    {
                        Page = new StatisticGroupsSelectionWizardPage
                        {
                            StatisticGroupsSelectionViewModel = statisticGroupsSelectionVM
                        },
                        HelpButtonActionFactory = () => new HelpButtonAction(HelpIds.SystemStatisticsSelectionDialog)
                    };

                    var pageHost = new PageHost(pageHostViewModel)
                    {
                        Title = ModuleResources.SystemStatisticsView,
                        Width = 900,
                        Height = 600
                    };

                    // Aggregate ignores the running value, so the result is the last page's
                    // CanContinue, or false for no pages; with the single page here it is that
                    // page's value.
                    Func<IEnumerable<WizardPage>, bool> canContinue = pages => pages.Aggregate(false, (current, wizardPage) => wizardPage.CanContinue);

                    // The finish-button helper is active only while the modal dialog is shown.
                    using (new CanEnableFinishButton(pageHostViewModel, new List<WizardPage>((new[] { pageHostViewModel.Page })), canContinue))
                        pageHost.ShowModalDialog();

                    // Cancelling leaves groups and watching untouched.
                    if (DialogResultCheck.IsOk(pageHostViewModel.DialogResult))
                    {
                        var cursor = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;
                        // Applies the dialog's choices before group visibility is recomputed from
                        // them.
                        statisticGroupsSelectionVM.ApplyChanges();

                        FixStatisticGroupVisibility();

                        // The new collection is built and started before the old one is stopped
                        // and disposed; the setter then raises the change notification for the
                        // replacement.
                        WatchedStatisticGroupCollection watchedStatisticGroupCollection = BuildWatchedStatisticGroups(StatisticGroups[StatisticVisibility.Visible]);
                        watchedStatisticGroupCollection.StartWatching();

                        WatchedStatisticGroupCollection.StopWatching();
                        WatchedStatisticGroupCollection.Dispose();
                        WatchedStatisticGroupCollection = watchedStatisticGroupCollection;
                        // Restores the cursor saved before the wait cursor was shown.
                        Cursor.Current = cursor;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the dialog or the swap is logged and not rethrown.
                    TraceTopics.SystemModule.exception(ex);
                }
            }
        }

        private void FixStatisticGroupVisibility()
        {
            // Update the forms visibility so the settings persist if the form is reopened
            _StatisticGroups.ModifyItemStates(statGroup => statGroup.VisibleStatisticsCount > 0 ? StatisticVisibility.Visible : StatisticVisibility.Hidden);
        }

        #endregion

        #endregion

        #region Implementation of ISupervisorView

        public IHydrationResult Hydrate(List<SerializedType> serializedData)
        {
            // The returned object is the one the delegate below fills in, so its Result is set by
            // that delegate rather than here.
            var result = new HydrationVerifying();
            AsyncWrapper.Current.Execute(() =>
                                         {
                                             // With no serialized data, the current or default
                                             // model is verified as it stands.
                                             if (serializedData != null)
                                             {
                                                 PersistenceModel = SerializerMap.DeserializeType<SystemStatistics_PersistenceModel>(serializedData);
                                             }
                                             // The flag is always recomputed from verification,
                                             // whatever value was deserialized.
                                             PersistenceModel.PersistedDataValid = PersistenceModel.VerifyPersistenceData();

                                             result.Result = PersistenceModel.PersistedDataValid
                                                                 ? HydrationVerifying.HydrationVerificationResult.SuccessValidated
                                                                 : HydrationVerifying.HydrationVerificationResult.Failed;
                                         });
            return result;
        }

        public bool OpenNewViewWizard()
        {
            // Always true.
            return true;
        }

        public void InitializeViewModel(Session session)
        {
            // Throws for a null session; the session is not otherwise used.
            Guard.ArgumentNotNull(session, "session");

            // Only tells the monitor; watching starts when the monitor calls back.
            _WatchMonitor.ViewModelInitialized = true;
        }

        public void GetPersistenceData(List<SerializedType> serializedData)
        {
            // Copies current group visibility into the model; after this read the backing field is
            // non-null, so it is safe to serialize directly.
            PersistenceModel.FromStatisticGroups(StatisticGroups);
            PersistenceModel.PersistedDataValid = PersistenceModel.VerifyPersistenceData();
            serializedData.Add(SerializerMap.SerializeType(_PersistenceModel));
        }

        public bool IsHibernated
        {
            get { return _IsHibernated; }
            set
            {
                // Only real changes are forwarded to the monitor, which may then start or stop
                // watching.
                if (value == _IsHibernated)
                    return;

                _IsHibernated = value;
                _WatchMonitor.IsHibernated = value;
            }
        }

        private void WatchDelegateFunction(bool startwatch)
        {
            using (TraceTopics.SystemModule.scope("Watch monitor tells us to watch? {}", startwatch))
            {
                if (startwatch)
                {
                    // Valid saved data restores the saved visibility; otherwise every group and
                    // each of its statistics is made visible.
                    if (PersistenceModel.PersistedDataValid)
                        PersistenceModel.UpdateStatisticGroups(StatisticGroups);
                    else
                    {
                        StatisticGroups.ModifyItemStates(group =>
                                                             {
                                                                 group.ModifyItemStates(stat => StatisticVisibility.Visible);
                                                                 return StatisticVisibility.Visible;
                                                             });
                    }

                    // The collection is rebuilt from the visibility just set, then started.
                    UpdateWatchedStatisticGroups();
                    StartWatchingStatistics();
                }
                else
                {
                    // Stops only if a start has happened since the last stop.
                    if (_StatisticsWatched)
                        StopWatchingStatistics();
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string property)
        {
            // Raises the event only when a handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion

        #region IDisposable Implementation

        public void Dispose()
        {
            // The monitor is disposed first so no watch callback runs during teardown.
            _WatchMonitor.Dispose();
            // The setter clears the existing group list before dropping it.
            StatisticGroups = null;
            // Watching stops, each group is disposed, then the collection itself; after it is set
            // to null, WatchedStatisticGroups returns an empty list.
            WatchedStatisticGroupCollection.StopWatching();
            DisposeWatchedStatisticGroups(WatchedStatisticGroups);
            WatchedStatisticGroupCollection.Dispose();
            WatchedStatisticGroupCollection.Clear();
            WatchedStatisticGroupCollection = null;
            _PersistenceModel = null;
            _ContextMenuCommands.Clear();
        }

        private static void DisposeWatchedStatisticGroups(IEnumerable<WatchedStatisticGroup> watchedStatisticGroups)
        {
            // Disposes each group in the list it receives; Dispose passes a copy taken from the
            // collection.
            foreach (WatchedStatisticGroup group in watchedStatisticGroups)
            {
                group.Dispose();
            }
        }

        #endregion
    }
}

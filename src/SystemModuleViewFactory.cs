/*
 * Creates and registers the six system statistics views. RegisterViews registers each view under
 * the module and category that ModuleController set up. It marks each view unavailable while
 * disconnected and when the view's license access is denied. When a view is opened or restored,
 * TryCreate reads the proxied id from the view state, picks the matching view type, and passes the
 * saved state to CreateView. CreateView builds the control, lets ISupervisorView controls decline
 * creation, adds the view to the content group, and stores the ids that TryCreate needs to rebuild
 * the view later. Two lazily built access descriptors decide which license gates each view.
 */
using System;
using System.Reflection;
using System.Windows.Controls;

using PELMEDEX.Cafe.Categories.Interface;
using PELMEDEX.Cafe.Interface.Access;
using PELMEDEX.Cafe.Interface.Application;
using PELMEDEX.Cafe.Interface.Connection;
using PELMEDEX.Cafe.Interface.Content;
using PELMEDEX.Cafe.Interface.Dialogs;
using PELMEDEX.Cafe.Interface.Services;
using PELMEDEX.Client.Resources.Supervisor.SupervisorView;
using PELMEDEX.Documentation;

using PELMEDEX.Supervisor.Common.Module;
using PELMEDEX.Supervisor.Common.Module.Interfaces;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Supervisor.SystemStats.Module.CallActivityView;
using PELMEDEX.Supervisor.SystemStats.Module.QueuesView;
using PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView;
using PELMEDEX.Supervisor.SystemStats.Module.Properties;

using Constants = PELMEDEX.Supervisor.Common.Module.Constants;

namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// The workspace uses this factory both to register the views and to create them.
    /// </summary>
    public class SystemModuleViewFactory : IProxiedViewFactory
    {
        #region Class Member Variables

        /// <summary>
        /// Resolved when the factory is constructed. ModuleController constructs it only after it
        /// has resolved the same services itself.
        /// </summary>
        private readonly IApplicationService _ApplicationService = ServicesManager.Get<IApplicationService>();
        private readonly IContentSpaceService _ContentSpaceService = ServicesManager.Get<IContentSpaceService>();

        #endregion


        /// <summary>
        /// Our main access descriptor.
        /// </summary>
        private LicenseAccessDescriptor _licenseAccessDescriptor;
        /// <summary>
        /// Built on the first read and reused afterwards. It gates the session manager and license
        /// statistics views, both when they are registered and when they are created.
        /// </summary>
        public LicenseAccessDescriptor licenseAccessDescriptor
        {
            get
            {
                if (_licenseAccessDescriptor == null)
                {
                    _licenseAccessDescriptor = new LicenseAccessDescriptor("I3_ACCESS_SYSTEM_STATUS_SUPERVISOR_PLUGIN");
                }
                return _licenseAccessDescriptor;
            }
        }

        /// <summary>
        /// Our main access monitor.
        /// </summary>
        public IAccessMonitor _licenseAccessMonitor;
        /// <summary>
        /// The first read starts access monitoring for licenseAccessDescriptor through
        /// IAccessService; later reads return the cached monitor.
        /// </summary>
        public IAccessMonitor licenseAccessMonitor
        {
            get
            {
                _licenseAccessMonitor = _licenseAccessMonitor ?? ServicesManager.Get<IAccessService>().StartMonitoringAccess(licenseAccessDescriptor); ;
                return _licenseAccessMonitor;
            }
        }

        #region Licensing Variables

        /// <summary>
        /// A user's access to the system status supervisor plugin.
        /// 
        /// This access descriptor is used by the system statistics, chart, queues and call activity views.
        /// </summary>
        private IAccessDescriptor _eicLicenseAccess;
        /// <summary>
        /// A separate descriptor object, built from the same access string as
        /// licenseAccessDescriptor. It gates the system statistics, chart, queues and call activity
        /// views.
        /// </summary>
        private IAccessDescriptor EicLicenseAccess
        {
            get
            {
                if (_eicLicenseAccess == null)
                {
                    _eicLicenseAccess = new LicenseAccessDescriptor("I3_ACCESS_SYSTEM_STATUS_SUPERVISOR_PLUGIN");
                }

                return _eicLicenseAccess;
            }
        }

        #endregion

        /// <summary>
        /// Returns true only when a view was added to the content group. An unknown id, a declined
        /// creation or a missing queue gives false. Any other exception is traced and rethrown.
        /// </summary>
        public bool TryCreate(IContentGroup contentGroup, ContentViewState viewState, out IContentView createdView)
        {
            using (var pointScope = TraceTopics.SystemModule.scope("SystemViewFactory.TryCreate"))
            {

                // Set first so that every false return hands back null.
                createdView = null;
                try
                {
                    // Try find the id of the content to create. This should have been supplied when the view
                    // was created.
                    var proxiedId = viewState.Get(Constants.ViewState.ProxiedId, string.Empty);

                    // A restored view keeps its saved id; a new view gets a fresh GUID string.
                    string viewId = viewState.Id ?? Guid.NewGuid().ToString();
                    TraceTopics.SystemModule.status("Creating view: {}", proxiedId);
                    // Each case passes CreateView a view-state key and the state saved under that
                    // key, or an empty string if none was saved. For example, SessionManager reads
                    // MyViewState.SessionManagersStatistics. A missing proxied id defaults to an
                    // empty string and ends in the default case.
                    switch (proxiedId)
                    {
                        case MyViews.SessionManager:
                            {
                                createdView =
                                    CreateView<SessionManager_View>(contentGroup, proxiedId,
                                                       MyViewState.SessionManagersStatistics,
                                                       viewState.Get(MyViewState.SessionManagersStatistics, string.Empty),
                                                       viewId, Resources.SessionManagerViewTabTitle, HelpIds.SessionManagersView,
                                                       // This view does not require any additional licensing to access.
                                                       licenseAccessDescriptor);
                                break;
                            }

                        case MyViews.SystemStatistics:
                            {
                                createdView =
                                    CreateView<SystemStatistics_View>(contentGroup, proxiedId,
                                                       MyViewState.SystemStatistics,
                                                       viewState.Get(MyViewState.SystemStatistics, string.Empty),
                                                       viewId, Resources.SystemStatisticsViewTabTitle, HelpIds.SystemStatisticsView, EicLicenseAccess);
                                break;
                            }

                        case MyViews.SystemStatisticsChart:
                            {
                                createdView =
                                    CreateView<SystemStatisticsGraph_View>(contentGroup, proxiedId,
                                                        MyViewState.SystemStatisticsChart,
                                                        viewState.Get(MyViewState.SystemStatisticsChart, string.Empty),
                                                        viewId, Resources.SystemStatisticsChartViewTabTitle, HelpIds.SystemGraphView, EicLicenseAccess);
                                break;
                            }

                        case MyViews.LicenseStatistics:
                            {
                                createdView =
                                    CreateView<LicenseStatistics_View>(contentGroup, proxiedId,
                                                       MyViewState.LicenseStatistics,
                                                        viewState.Get(MyViewState.LicenseStatistics, string.Empty),
                                                       viewId, Resources.LicenseStatisticsViewTabTitle, HelpIds.LicenseStatisticsView,
                                                       // This view does not require any additional licensing to access.
                                                       licenseAccessDescriptor);
                                break;
                            }

                        case MyViews.Queues:
                            {
                                createdView =
                                    CreateView<Queues_View>(contentGroup, proxiedId, MyViewState.Queues,
                                                       viewState.Get(MyViewState.Queues, string.Empty),
                                                       viewId, Resources.QueuesViewTabTitle, HelpIds.QueuesView, EicLicenseAccess);
                                break;
                            }

                        case MyViews.CallActivity:
                            {
                                createdView =
                                    CreateView<CallActivity_View>(contentGroup, proxiedId, MyViewState.CallActivity,
                                                       viewState.Get(MyViewState.CallActivity, string.Empty),
                                                       viewId, Resources.CallActivityViewTabTitle, HelpIds.InteractionSupervisor, EicLicenseAccess);
                                break;
                            }

                        default:
                            {
                                TraceTopics.SystemModule.warning("SystemViewFactory: unknown proxiedId={}", proxiedId);
                                break;
                            }
                    }

                    // False here means CreateView returned null, because the id was not registered
                    // or the view declined creation.
                    return createdView != null;
                }
                catch (TargetInvocationException e)
                {
                    // The generic new TView() in CreateView goes through Activator.CreateInstance,
                    // which wraps constructor exceptions in TargetInvocationException. A
                    // NoQueuesException inside is shown to the user as a message and becomes a
                    // false result instead of propagating.
                    if (e.InnerException is NoQueuesException)
                    {
                        TraceTopics.SystemModule.exception(e.InnerException, "While trying to create a view");
                        CafeMessageBox.Show(Resources.NoQueuesAvailable,
                                            Resources.NoQueuesAvailableCaption,
                                            CafeMessageBoxButtonGroup.OK,
                                            CafeMessageBoxIcon.Information);
                        return false;
                    }
                    // Any other wrapped failure is traced and rethrown with its original stack.
                    TraceTopics.SystemModule.exception(e, "While trying to create a view");
                    throw;
                }
                catch (Exception e)
                {
                    TraceTopics.SystemModule.exception(e, "While trying to create a view");
                    throw;
                }
            }
        }

        // Let's add our registered view.
        public void RegisterViews(ContentAssociation associations)
        {
            // Registers the views in the content space, with the same gating the created views
            // receive.
            using (var pointScope = TraceTopics.SystemModule.scope("ViewFactory.RegisteredViews"))
            {
                try
                {
                    // Relies on RunModule having registered both the module and the category under
                    // these ids before this runs.
                    ICafeModule module = _ApplicationService.RegisteredModules[MyModule.SystemModule];

                    IRegisteredCategory systemCategory = _ContentSpaceService.RegisteredCategories[MyCategories.SystemModule];

                    IRegisteredProduct product = BrandedProducts.InteractionSupervisor;

                    // Reading the two descriptors here also creates them, if nothing else has yet.
                    TraceTopics.SystemModule.status("Requested license {}", licenseAccessDescriptor.AccessDescription);
                    TraceTopics.SystemModule.status("Requested license {}", EicLicenseAccess.AccessDescription);

                    // We now have access to the content space where necessary to register a view.

                    var sessionManagerViewRegistration = _ContentSpaceService.RegisteredViews.Register(module, systemCategory, product,
                                                                                                       MyViews.SessionManager,
                                                                                                       Resources.SessionManagerView,
                                                                                                       Resources.SessionManagerViewTooltip,
                                                                                                       SystemSessionManager.Icon,
                                                                                                       null,
                                                                                                       associations);
                    // Each of the six registrations gets two behaviours. The session manager and
                    // license statistics views use licenseAccessDescriptor, and the other four use
                    // EicLicenseAccess, matching the descriptor TryCreate passes for the same
                    // view.
                    sessionManagerViewRegistration.ApplyBehavior(ConnectionBehaviors.RegisteredViewUnavailableWhenDisconnected());
                    sessionManagerViewRegistration.ApplyBehavior(AccessBehaviors.RegisteredViewUnavailableWhenAccessDenied(licenseAccessDescriptor));

                    // The MyViews id used here must match a case in TryCreate, because CreateView
                    // finds the registered view by that id.
                    var systemStatisticsViewRegistration = _ContentSpaceService.RegisteredViews.Register(module, systemCategory, product,
                                                                                                      MyViews.SystemStatistics,
                                                                                                      Resources.SystemStatisticsView, Resources.SystemStatisticsViewTooltip,
                                                                                                      SystemStatistics.Icon, null, associations);
                    systemStatisticsViewRegistration.ApplyBehavior(ConnectionBehaviors.RegisteredViewUnavailableWhenDisconnected());
                    systemStatisticsViewRegistration.ApplyBehavior(AccessBehaviors.RegisteredViewUnavailableWhenAccessDenied(EicLicenseAccess));

                    var systemStatisticsGraphViewRegistration = _ContentSpaceService.RegisteredViews.Register(module, systemCategory, product,
                                                                                                      MyViews.SystemStatisticsChart,
                                                                                                      Resources.SystemStatisticsChartView, Resources.SystemStatisticsChartViewTooltip,
                                                                                                      SystemGraph.Icon, null, associations);
                    systemStatisticsGraphViewRegistration.ApplyBehavior(ConnectionBehaviors.RegisteredViewUnavailableWhenDisconnected());
                    systemStatisticsGraphViewRegistration.ApplyBehavior(AccessBehaviors.RegisteredViewUnavailableWhenAccessDenied(EicLicenseAccess));

                    var licenseStatsviewRegistration = _ContentSpaceService.RegisteredViews.Register(module, systemCategory, product, MyViews.LicenseStatistics,
                                                                   Resources.LicenseStatisticsView, Resources.LicenseStatisticsViewTooltip, License.Icon, null,
                                                                   associations);
                    licenseStatsviewRegistration.ApplyBehavior(ConnectionBehaviors.RegisteredViewUnavailableWhenDisconnected());
                    licenseStatsviewRegistration.ApplyBehavior(AccessBehaviors.RegisteredViewUnavailableWhenAccessDenied(licenseAccessDescriptor));

                    var queuesViewRegistration = _ContentSpaceService.RegisteredViews.Register(module, systemCategory, product, MyViews.Queues, Resources.QueuesView,
                                                                   Resources.QueuesViewTooltip, SystemQueues.Icon, null, associations);
                    queuesViewRegistration.ApplyBehavior(ConnectionBehaviors.RegisteredViewUnavailableWhenDisconnected());
                    queuesViewRegistration.ApplyBehavior(AccessBehaviors.RegisteredViewUnavailableWhenAccessDenied(EicLicenseAccess));

                    var callActivityRegistration = _ContentSpaceService.RegisteredViews.Register(module, systemCategory, product, MyViews.CallActivity,
                                                                      Resources.CallActivityView, Resources.CallActivityViewTooltip, SystemCallActivity.Icon, null,
                                                                      associations);
                    callActivityRegistration.ApplyBehavior(ConnectionBehaviors.RegisteredViewUnavailableWhenDisconnected());
                    callActivityRegistration.ApplyBehavior(AccessBehaviors.RegisteredViewUnavailableWhenAccessDenied(EicLicenseAccess));
                }
                catch (Exception e)
                {
                    // Traced and rethrown, so a failed registration still reaches the caller.
                    TraceTopics.SystemModule.exception(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the added content view, or null if no registered view matches registeredViewId
        /// or the control declines creation. The control is always constructed first, even when it
        /// is then thrown away.
        /// </summary>
        private IContentView CreateView<TView>(IContentGroup contentGroup, string registeredViewId, string viewStateId, object viewState, string viewId, string viewTitle, IHelpTopicReference helpTopic, IAccessDescriptor licenseAccess) where TView : UserControl, new()
        {
            IContentView createdContentView = null;

            // Make sure we have the view we are being asked to create.
            TView view = new TView();
            IRegisteredView registeredView;
            // Looks up the registration made in RegisterViews. Without it, no view is added.
            if (_ContentSpaceService.RegisteredViews.TryGetValue(registeredViewId, out registeredView))
            {
                // We have a consumer for this view and can create one.
                // Now start the view creation process. We have created one only if the consumer wants 
                bool createView = !(view is ISupervisorView) || ((ISupervisorView)view).PreCreateView(viewState);

                // An ISupervisorView control decides from its saved state, through PreCreateView,
                // whether to be created; any other control is always created.
                if (createView)
                {
                    // Hands the control that already exists to the content group, together with
                    // the description and icon stored on its registration.
                    createdContentView = contentGroup.Views.AddNew<TView>(registeredView, viewId, viewTitle, registeredView.Description, registeredView.Icon, null, view);
                    createdContentView.HelpTopic = helpTopic;
                    // The stored proxied id and view state let TryCreate rebuild the view: on
                    // restore the saved ProxiedId chooses the switch case, and viewState.Get reads
                    // the state back under viewStateId.
                    createdContentView.PersistableViewState.ShouldPersist = true;
                    createdContentView.PersistableViewState.ParentModuleName = SupervisorConstants.Module;
                    createdContentView.PersistableViewState.Add(Constants.ViewState.ProxiedId, registeredViewId);
                    createdContentView.PersistableViewState.Add(viewStateId, viewState);
                    // Blanks the view's contents while disconnected; the next behaviour does the
                    // same when the given license access is denied.
                    createdContentView.ApplyBehavior(ConnectionBehaviors.ContentUnavailableWhenDisconnected());
                    // This view requires additional licensing to access, and thus requires a IAccessDescriptor object that contains the relevant licensing
                    // information.
                    createdContentView.ApplyBehavior(AccessBehaviors.ViewContentsUnavailableWhenAccessDenied(licenseAccess));
                }
            }
            // Covers both a missing registration and a declined creation; the same warning is
            // logged for both.
            if (createdContentView == null)
            {
                TraceTopics.SystemModule.warning("Unable to find registered view to create: {}", registeredViewId);
                // Releases the unused control, calling CloseView and then Dispose, each only if
                // the control implements that interface.
                if ((view as ICloseView) != null)
                {
                    (view as ICloseView).CloseView();
                }
                if ((view as IDisposable) != null)
                {
                    (view as IDisposable).Dispose();
                }
            }

            // TryCreate turns a null return into a false result.
            return createdContentView;
        }
    }
}

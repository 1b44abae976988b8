/*
 * Registers the system statistics module with the host on a thread-pool worker. It resolves the
 * shared services, registers the module and its content category, and gives the workspace a
 * SystemModuleViewFactory. It then maps statistic parameter types to display images and adds a
 * serializer for each view's persistence model. The module object must exist before the category
 * and the factory can be set up, because both take it. If a registration throws
 * InvalidOperationException, the module is fetched from the registry instead, so the remaining
 * setup still runs.
 */
using System;
using System.Drawing;
using System.Threading;

using PELMEDEX.Cafe.Categories.Interface;
using PELMEDEX.Cafe.CategoriesModule;
using PELMEDEX.Cafe.Interface;
using PELMEDEX.Cafe.Interface.Application;
using PELMEDEX.Cafe.Interface.Commands;
using PELMEDEX.Cafe.Interface.Connection;
using PELMEDEX.Cafe.Interface.Content;
using PELMEDEX.Cafe.Interface.Services;

using PELMEDEX.Supervisor.Common.Module;

using PELMEDEX.Client.Resources;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.ResourcesCommon;
using PELMEDEX.Supervisor.SystemStats.Module.CallActivityView;
using PELMEDEX.Supervisor.SystemStats.Module.QueuesView;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView;
using PELMEDEX.Statistics.UI.DataModel.Parameters;

namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// Entry point for the module; nothing here is set up until the queued RunModule call has run.
    /// </summary>
    public class ModuleController
    {
        /// <summary>
        /// Returns at once. The registration work runs later on a pool thread, so callers cannot
        /// assume the module or its views exist when Run returns.
        /// </summary>
        public void Run()
        {
            ThreadPool.QueueUserWorkItem(RunModule);
        }

        #region Class member variables

        /// <summary>
        /// Filled only by RunModule; each field stays null until that worker has run.
        /// </summary>
        private IApplicationService _ApplicationService;
        private IContentSpaceService _ContentSpaceService;
        private WorkspaceService _WorkspaceService;
        private ICommandManagerService _CommandManagerService;
        private IICSessionService _SessionService;
        private ICafeModule _CafeModule;

        #endregion

        /// <summary>
        /// The state argument is ignored; it exists only so the method matches the WaitCallback
        /// delegate that ThreadPool.QueueUserWorkItem expects.
        /// </summary>
        private void RunModule(object state)
        {
            // Each service is resolved once per RunModule call from ServicesManager and cached in
            // the fields above.
            _ApplicationService = ServicesManager.Get<IApplicationService>();
            _ContentSpaceService = ServicesManager.Get<IContentSpaceService>();
            _WorkspaceService = ServicesManager.Get<WorkspaceService>();
            _CommandManagerService = ServicesManager.Get<ICommandManagerService>();
            _SessionService = ServicesManager.Get<IICSessionService>();

            // Register the CafeModule and its category.
            try
            {
                // If Register throws InvalidOperationException, the module registered before is
                // taken from the registry and passed to SetModuleFactory below.
                _CafeModule = _ApplicationService.RegisteredModules.Register(MyModule.SystemModule, Properties.Resources.SystemModuleName, Properties.Resources.SystemModuleToolTip, Client.Resources.Supervisor.SupervisorView.SystemStatistics.Icon);

                // The category reuses the module's id constant, title, tooltip and icon, and is
                // tied to the module object returned just above. If this call throws
                // InvalidOperationException, the catch below also replaces _CafeModule with the
                // registry entry.
                _ContentSpaceService.RegisteredCategories.Register(_CafeModule, MyCategories.SystemModule, Properties.Resources.SystemModuleName, Properties.Resources.SystemModuleToolTip, Client.Resources.Supervisor.SupervisorView.SystemStatistics.Icon, null);
            }
            // Some module defines can throw this exception if the module has already been registered within cafe. Do nothing, but let us know
            catch (InvalidOperationException e)
            {
                TraceTopics.SystemModule.note("Race condition: {}", e.Message);
                // Looks the existing module up by the same id it was registered under.
                _CafeModule = _ApplicationService.RegisteredModules[MyModule.SystemModule];
            }

            // Must follow the module lookup. The factory's RegisterViews later finds the module
            // and the category again by their ids.
            _WorkspaceService.SetModuleFactory(_CafeModule, new SystemModuleViewFactory());

            // Each registration maps a parameter type id to a delegate that receives the parameter
            // value. The delegates in the next five registrations ignore that value and always
            // return one fixed image.
            StatisticParameterValueImageService.RegisterParameterImage(new ParameterTypeId(MyParameterType.SessionManagerServer),
                pv => IcObjects.Server);
            StatisticParameterValueImageService.RegisterParameterImage(new ParameterTypeId(MyParameterType.SessionManager),
                pv => IcObjects.SessionManager);
            StatisticParameterValueImageService.RegisterParameterImage(new ParameterTypeId(MyParameterType.SessionManagerProduct),
                pv => IcObjects.Session);

            StatisticParameterValueImageService.RegisterParameterImage(new ParameterTypeId(MyParameterType.License),
                pv => Client.Resources.Supervisor.SupervisorView.License.Icon);
            StatisticParameterValueImageService.RegisterParameterImage(new ParameterTypeId(MyParameterType.LicenseServer),
                pv => IcObjects.Server);

            // Set up the queue type image for the system stats column
            StatisticParameterValueImageService.RegisterParameterImage(new ParameterTypeId(MyParameterType.QueueType),
                pv =>
                {
                    // Picks an image by comparing the parameter value with the four queue type
                    // constants. For example, a value equal to StationQueueType gives the station
                    // queue image, and any value that matches none of them gives the generic error
                    // image.
                    switch (pv.Value)
                    {
                        case MyConstants.LineQueueType:
                            return IcObjects.LineQueue;
                        case MyConstants.StationQueueType:
                            return IcObjects.StationQueue;
                        case MyConstants.WorkgroupQueueType:
                            return IcObjects.WorkgroupQueue;
                        case MyConstants.UserQueueType:
                            return IcObjects.UserQueue;
                    }
                    return Client.Resources.Generic.Error;
                });

            // Runs before the serializers are added below.
            new DataModelInitialization().InitializaDataModel();

            // Setup data models and their serializers
            SerializerMap.Populate(() => new Serializer<LicenseStatistics_PersistenceModel>(new LicenseStatistics_PersistenceModelSerializer()));
            // Each Populate call takes a factory delegate rather than a serializer instance, so a
            // serializer is built only when the delegate is invoked.
            SerializerMap.Populate(() => new Serializer<Queues_PersistenceModel>(new Queues_PersistenceModelSerializer()));
            SerializerMap.Populate(() => new Serializer<SessionManager_PersistenceModel>(new SessionManager_PersistenceModelSerializer()));
            SerializerMap.Populate(() => new Serializer<SystemStatisticsGraph_PersistenceModel>(new SystemStatisticsGraph_PersistenceModelSerializer()));
            SerializerMap.Populate(() => new Serializer<SystemStatistics_PersistenceModel>(new SystemStatistics_PersistenceModelSerializer()));
            // Call activity has no dedicated serializer class; it is wrapped around the standard
            // XmlSerializer built for its persistence model type.
            SerializerMap.Populate(() => new Serializer<CallActivity_PersistenceModel>(new System.Xml.Serialization.XmlSerializer(typeof(CallActivity_PersistenceModel))));
        }
    }
}

/*
 * Starts the test host and checks what the system statistics module leaves registered in it. It
 * checks the module, its category and six views, the images picked for statistic parameter values,
 * and the serializers of each view's saved settings. It also checks the value provider factories
 * and a Call Activity save and restore. Each test calls TestHost.Start before it reads anything
 * from the host or from IoCStatistic.
 */
using System.Collections.Generic;
using System.Linq;
using PELMEDEX.Client.Resources;
using PELMEDEX.Client.Resources.Supervisor.SupervisorView;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.Queues.UI.QueueControlColumns;
using PELMEDEX.ResourcesCommon;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Queues;
using PELMEDEX.Supervisor.SystemStats.Module.CallActivityView;
using PELMEDEX.Supervisor.SystemStats.Module.Properties;
using PELMEDEX.Supervisor.SystemStats.Module.QueuesView;
using PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView;
using Xunit;

namespace PELMEDEX.Supervisor.SystemStats.Module.Tests
{
    /// <summary>
    /// What the host holds after it has started the module.
    /// </summary>
    public class ModuleStartTests
    {
        /// <summary>
        /// Builds a parameter value of the given type from a raw string and asks the image service
        /// for its image. The checks use Assert.Same, so the service is expected to hand back the
        /// shared image objects, not equal copies.
        /// </summary>
        private static IImageContainer Image(string parameterType, string value)
        {
            return StatisticParameterValueImageService.GetParameterImage(StatisticParameterValueFactory.CreateStatisticParameter(parameterType, value));
        }

        [Fact]
        public void TheModuleRegistersItsCategoryViewsImagesAndSerializers()
        {
            TestHost.Start();

            var module = TestHost.ApplicationService.RegisteredModules["Supervisor.System.Module"];
            Assert.Equal(Resources.SystemModuleName, module.Name);
            var category = TestHost.ContentSpaceService.RegisteredCategories["Supervisor.System.Category"];
            Assert.Equal(Resources.SystemModuleName, category.Name);
            // The category must point at the very module instance registered above, not an equal
            // one.
            Assert.Same(module, category.Module);

            // Keying by id makes the check ignore registration order, and Assert.Equal on the
            // dictionaries compares every id and name pair. An extra, missing or renamed view
            // fails, and ToDictionary throws if two views share an id.
            var views = TestHost.ContentSpaceService.RegisteredViews.ToDictionary(view => view.Id, view => view.Name);
            Assert.Equal(new Dictionary<string, string>
            {
                { "Supervisor.System.Views.SessionManager", Resources.SessionManagerView },
                { "Supervisor.System.Views.SystemStatistics", Resources.SystemStatisticsView },
                { "Supervisor.System.Views.SystemStatisticsChart", Resources.SystemStatisticsChartView },
                { "Supervisor.System.Views.LicenseStatistics", Resources.LicenseStatisticsView },
                { "Supervisor.System.Views.Queues", Resources.QueuesView },
                { "Supervisor.System.Views.CallActivity", Resources.CallActivityView }
            }, views);
            // The session is connected, but the access service refuses the licence: no view is available.
            Assert.All(TestHost.ContentSpaceService.RegisteredViews, view => Assert.False(view.IsAvailable));

            // For the session manager and licence parameter types the type alone picks the image,
            // so the values S1, SM1, P1 and L1 are arbitrary. Server must give the same Server
            // image under both owners. For the queue type, below, the value picks the image.
            Assert.Same(IcObjects.Server, Image("PELMEDEX.SessionManager:Server", "S1"));
            Assert.Same(IcObjects.SessionManager, Image("PELMEDEX.SessionManager:SessionManager", "SM1"));
            Assert.Same(IcObjects.Session, Image("PELMEDEX.SessionManager:ProductId", "P1"));
            Assert.Same(License.Icon, Image("PELMEDEX.Licenses:License", "L1"));
            Assert.Same(IcObjects.Server, Image("PELMEDEX.Licenses:Server", "S1"));
            Assert.Same(IcObjects.LineQueue, Image("PELMEDEX.Queue:Type", "Line"));
            Assert.Same(IcObjects.StationQueue, Image("PELMEDEX.Queue:Type", "Station"));
            Assert.Same(IcObjects.WorkgroupQueue, Image("PELMEDEX.Queue:Type", "Workgroup"));
            Assert.Same(IcObjects.UserQueue, Image("PELMEDEX.Queue:Type", "User"));
            // Queue type names are matched with their case: lower-case "line" finds no queue image
            // and falls back to the generic error image.
            Assert.Same(Generic.Error, Image("PELMEDEX.Queue:Type", "line"));

            // A serializer must be registered for each of the six views' persistence models, one
            // per view registered above.
            Assert.True(TestHost.Registered<SessionManager_PersistenceModel>());
            Assert.True(TestHost.Registered<SystemStatistics_PersistenceModel>());
            Assert.True(TestHost.Registered<SystemStatisticsGraph_PersistenceModel>());
            Assert.True(TestHost.Registered<LicenseStatistics_PersistenceModel>());
            Assert.True(TestHost.Registered<Queues_PersistenceModel>());
            Assert.True(TestHost.Registered<CallActivity_PersistenceModel>());
        }

        [Fact]
        public void FreeAndLowFiguresAreBoundedByTheirTotals()
        {
            TestHost.Start();

            // Five value provider factories are expected. The two checked here pair a free or low
            // figure with the statistic that bounds it from above. Free disk space for logs is
            // capped by total disk space for logs, and low-disk capture servers by connected
            // capture servers.
            var factories = IoCStatistic.Resolve<StatisticValueProviderServer>().StatisticValueProviderFactories;
            Assert.Equal(5, factories.Count);
            Assert.Equal("PELMEDEX.System.Performance:TotalDiskSpaceLogs", factories["PELMEDEX.System.Performance:FreeDiskSpaceLogs"].UpperBoundStatisticIdentifier);
            Assert.Equal("PELMEDEX.System.Recording:NumberConnectedCaptureServers", factories["PELMEDEX.System.Recording:NumberLowDiskCaptureServers"].UpperBoundStatisticIdentifier);
        }

        [Fact]
        public void CallActivityQueueTypeAndColumnsSurviveASaveAndARestore()
        {
            TestHost.Start();
            // Only the Line queue type is selected, while columns are saved for both Line and
            // Station. The restore must therefore keep both lists and still pick the Line one as
            // current.
            var model = new CallActivity_PersistenceModel
            {
                QueueTypeParameterValue = new QueueTypeParameterValue(QueueType.Line),
                LineQueueColumns = new List<PersistedQueueColumn> { new PersistedQueueColumn { ColumnId = "Name", Width = 90 }, new PersistedQueueColumn { ColumnId = "State", Width = 40 } },
                StationQueueColumns = new List<PersistedQueueColumn> { new PersistedQueueColumn { ColumnId = "Duration", Width = 60 } }
            };

            var restored = TestHost.SaveAndRestore(model);

            Assert.Equal(QueueType.Line, restored.QueueType);
            // QueueColumns is expected to follow the selected queue type: with Line restored it
            // yields Name and State, in their saved order.
            Assert.Equal(new[] { "Name", "State" }, restored.QueueColumns.Select(c => c.ColumnId));
            // Widths come back per column, so Name keeps its 90.
            Assert.Equal(90, restored.LineQueueColumns[0].Width);
            // The Station list is kept even though Station is not the selected type.
            Assert.Equal(new[] { "Duration" }, restored.StationQueueColumns.Select(c => c.ColumnId));
        }
    }
}

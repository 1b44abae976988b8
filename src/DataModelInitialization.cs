/*
 * Registers derived disk-space and capture-server statistics with the statistic value provider and
 * adds a drilldown factory for session managers. A static flag shared by all instances makes the
 * setup run only once. If the Initializer is not ready yet, the work is deferred to a handler on
 * its state-change event.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    using System;
    using PELMEDEX.Client.Common;
    using PELMEDEX.Components;
    using PELMEDEX.Statistics.UI.Controls;
    using PELMEDEX.Statistics.UI.DataModel;
    using PELMEDEX.Supervisor.SystemStats.Module.DrillDowns;
    using PELMEDEX.IceLib.Statistics;
    using PELMEDEX.IceLib.Connection;

    internal class DataModelInitialization
    {
        public void InitializaDataModel()
        {
            // The flag is static, so a call from any instance after setup has run returns here.
            if (DataModelInitialization._initialized)
            {
                return;
            }

            if (!Initializer.InitializerState.Ready)
            {
                // Runs the setup on a ready notification, rechecking the flag so that later
                // notifications do not repeat it.
                EventHandler<InitializerStateChangedEventArgs> initializer = (s, e) =>
                {
                    if (e.State.Ready && !DataModelInitialization._initialized)
                    {
                        this.InitializeImpl();
                    }
                };

                Initializer.InitializerStateChanged += initializer;
                return;
            }

            InitializeImpl();
        }

        private void InitializeImpl()
        {
            // The flag is set before the steps, so if one throws, setup is not attempted again.
            _initialized = true;

            this.PrepareComposedStatistics();
            PrepareSessionManagersDrilldown();
        }

        private void PrepareSessionManagersDrilldown()
        {
            StatisticDrilldownFactoryServer.Instance.AddGenericFactory(MyConstants.SessionManagersDrillDownTypeHint, DrilldownFactoryCreator());
        }

        private static IStatisticDrilldownFactory DrilldownFactoryCreator()
        {
            // The Session is resolved from the root container when this is called, so the
            // container must already hold one.
            return new UserDataCollectionDrillDownFactory(ComponentContainerLocator.RootComponentContainer.Resolve<Session>());
        }

        private void PrepareComposedStatistics()
        {
            var provider = IoCStatistic.Resolve<StatisticValueProviderServer>();

            // Each call links a free or low-disk statistic's identifier to a factory built with
            // the key of its matching total or connected-count statistic, such as
            // FreeDiskSpaceLogs with TotalDiskSpaceLogs.
            provider.SetStatisticValueProviderFactory(new StatisticKeyTemplate("PELMEDEX.System.Performance:FreeDiskSpaceRecordings").StatisticIdentifier, new UpperBoundedStatisticValueProviderFactory("PELMEDEX.System.Performance:TotalDiskSpaceRecordings"));
            provider.SetStatisticValueProviderFactory(new StatisticKeyTemplate("PELMEDEX.System.Performance:FreeDiskSpaceLogs").StatisticIdentifier, new UpperBoundedStatisticValueProviderFactory("PELMEDEX.System.Performance:TotalDiskSpaceLogs"));
            provider.SetStatisticValueProviderFactory(new StatisticKeyTemplate("PELMEDEX.System.Performance:FreeDiskSpaceSystem").StatisticIdentifier, new UpperBoundedStatisticValueProviderFactory("PELMEDEX.System.Performance:TotalDiskSpaceSystem"));
            provider.SetStatisticValueProviderFactory(new StatisticKeyTemplate("PELMEDEX.System.Performance:FreeDiskSpaceWork").StatisticIdentifier, new UpperBoundedStatisticValueProviderFactory("PELMEDEX.System.Performance:TotalDiskSpaceWork"));
            provider.SetStatisticValueProviderFactory(new StatisticKeyTemplate("PELMEDEX.System.Recording:NumberLowDiskCaptureServers").StatisticIdentifier, new UpperBoundedStatisticValueProviderFactory("PELMEDEX.System.Recording:NumberConnectedCaptureServers"));
        }

        private static bool _initialized = false;
    }
}

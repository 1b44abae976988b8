/*
 * Checks that the System Statistics view's shown groups and statistics, and its chart's options
 * and colours, survive a save and restore through the test host. The static constructor adds two
 * System categories to the resolved statistic catalog before the first test of this class.
 * LoadStatisticGroups turns the catalog into groups and SelectStatistics shows part of one group.
 * Each test saves from that selection and restores into freshly loaded groups, so the restored
 * state can only come from the saved data.
 */
using System.Drawing;
using System.Linq;
using PELMEDEX.Statistics.UI.Charts;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView;
using Xunit;

namespace PELMEDEX.Supervisor.SystemStats.Module.Tests
{
    /// <summary>
    /// The saved layout of the System Statistics view and the saved settings of its chart.
    /// </summary>
    public class SystemStatisticsSettingsTests
    {
        private const string Performance = "PELMEDEX.System.Performance";
        private const string Recording = "PELMEDEX.System.Recording";

        static SystemStatisticsSettingsTests()
        {
            var catalog = IoCStatistic.Resolve<StatisticKeyResolver>();
            // Performance gets three statistics so that the selection can leave one out:
            // MemoryUsage is never shown.
            catalog.AddCategory(new StatisticCategory(Performance, "Performance", new[]
            {
                new StatisticDefinition(Performance + ":CpuUsage", "CPU usage", true),
                new StatisticDefinition(Performance + ":MemoryUsage", "Memory usage", true),
                new StatisticDefinition(Performance + ":FreeDiskSpaceLogs", "Free disk space", true)
            }));
            catalog.AddCategory(new StatisticCategory(Recording, "Recording", new[]
            {
                new StatisticDefinition(Recording + ":NumberConnectedCaptureServers", "Connected capture servers", true)
            }));
        }

        /// <summary>
        /// The System groups of the catalog, each available and none shown, as the view models
        /// load them.
        /// </summary>
        private static ItemStateList<StatisticGroup, StatisticVisibility> LoadStatisticGroups()
        {
            var groups = new ItemStateList<StatisticGroup, StatisticVisibility>();
            // The filter keeps any category whose id contains PELMEDEX.System, here both
            // Performance and Recording, and adds each as Available.
            groups.AddRange(StatisticGroupFactory.CreateStatisticGroups(category => category.Id.Contains("PELMEDEX.System")), StatisticVisibility.Available);
            StatisticGroupFactory.SetVisibilityForGroups(groups, StatisticVisibility.Available);
            return groups;
        }

        /// <summary>
        /// Shows the Performance group with its CPU and disk statistics, expanded.
        /// </summary>
        private static ItemStateList<StatisticGroup, StatisticVisibility> SelectStatistics()
        {
            var groups = LoadStatisticGroups();
            var performance = groups.AllItems.Single(group => group.GroupId == Performance);
            // Performance is marked Visible here, while Recording is left as loaded.
            groups.Add(performance, StatisticVisibility.Visible);
            // Only CPU usage and free disk space are made visible, so the restore must keep that
            // exact subset and order.
            performance.UpdateVisibleStatistics(new[] { Performance + ":CpuUsage", Performance + ":FreeDiskSpaceLogs" });
            performance.Expanded = true;
            return groups;
        }

        private static void AssertSelectionShown(ItemStateList<StatisticGroup, StatisticVisibility> groups)
        {
            // Single fails unless Performance is the only shown group.
            var shown = groups[StatisticVisibility.Visible].Single();
            Assert.Equal(Performance, shown.GroupId);
            Assert.True(shown.Expanded);
            Assert.Equal(new[] { Performance + ":CpuUsage", Performance + ":FreeDiskSpaceLogs" }, shown[StatisticVisibility.Visible].Select(s => s.StatisticDefinition.Id));
            // Recording was loaded as Available yet is expected to be Hidden after the restore,
            // since it was not part of the saved selection.
            Assert.Equal(StatisticVisibility.Hidden, groups[groups.AllItems.Single(group => group.GroupId == Recording)]);
        }

        [Fact]
        public void TheShownGroupsAndStatisticsSurviveASaveAndARestore()
        {
            TestHost.Start();
            var model = new SystemStatistics_PersistenceModel();
            // The model is filled from live groups rather than by setting its fields, so this also
            // covers how it reads a selection.
            model.FromStatisticGroups(SelectStatistics());

            var restored = TestHost.SaveAndRestore(model);
            Assert.True(restored.VerifyPersistenceData());
            // A model with nothing saved is no saved layout.
            Assert.False(new SystemStatistics_PersistenceModel().VerifyPersistenceData());
            var groups = LoadStatisticGroups();
            // The saved layout is applied to groups just loaded, in which nothing is shown yet.
            restored.UpdateStatisticGroups(groups);

            AssertSelectionShown(groups);
        }

        [Fact]
        public void TheChartsStatisticsColoursAndOptionsSurviveASaveAndARestore()
        {
            TestHost.Start();
            var groups = SelectStatistics();
            var options = new ChartOptions
            {
                ChartType = ChartType.Line,
                LineChartTimeSpan = LineChartTimeSpan._4Hours,
                LegendPosition = LegendPosition.Left,
                ShowLegend = false,
                Background = Color.Ivory
            };
            // The chart takes the visible statistics of every group, which here are the two shown
            // Performance statistics in order.
            options.ChartDataModel = new ChartDataModel(groups.AllItems.SelectMany(group => group[StatisticVisibility.Visible]), 0, new DefaultChartColors(), new DefaultChartColors(), options);
            var firstStatistic = options.ChartDataModel.ChartWatchedStatistics[0];
            // The first statistic gets a user colour, flagged with IsUserColor. The second keeps
            // the colour the chart assigned, which is read now to compare after the restore.
            firstStatistic.UserColor = Color.Crimson;
            firstStatistic.IsUserColor = true;
            var secondColor = options.ChartDataModel.ChartWatchedStatistics[1].Color;
            var model = new SystemStatisticsGraph_PersistenceModel();
            model.FromChartOptions(options, groups);

            var restored = TestHost.SaveAndRestore(model);
            var restoredOptions = new ChartOptions();
            // Options are restored into a fresh ChartOptions against freshly loaded groups with
            // nothing shown, so the charted statistics must come from the saved model.
            restored.ToChartOptions(restoredOptions, LoadStatisticGroups());

            Assert.Equal(ChartType.Line, restoredOptions.ChartType);
            Assert.Equal(LineChartTimeSpan._4Hours, restoredOptions.LineChartTimeSpan);
            Assert.Equal(LegendPosition.Left, restoredOptions.LegendPosition);
            Assert.False(restoredOptions.ShowLegend);
            // Colours are compared by ARGB because System.Drawing Color equality also compares
            // whether a colour is named. A restored colour with the same channels could therefore
            // still differ from Color.Ivory.
            Assert.Equal(Color.Ivory.ToArgb(), restoredOptions.Background.ToArgb());
            var charted = restoredOptions.ChartDataModel.ChartWatchedStatistics;
            Assert.Equal(new[] { Performance + ":CpuUsage", Performance + ":FreeDiskSpaceLogs" }, charted.Select(s => s.WatchedStatistic.Statistic.StatisticDefinition.Id));
            // The user colour Crimson must come back, and the second statistic must get the same
            // assigned colour as before.
            Assert.Equal(new[] { Color.Crimson.ToArgb(), secondColor.ToArgb() }, charted.Select(s => s.Color.ToArgb()));
        }
    }
}

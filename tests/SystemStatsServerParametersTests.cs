using PELMEDEX.Supervisor.SystemStats.Module.SystemStatsHelpers;
using Xunit;

namespace PELMEDEX.Supervisor.SystemStats.Module.Tests
{
    public class SystemStatsServerParametersTests
    {
        private const string Name = "MaximumStatisticsInSystemGraphView";

        /// <summary>
        /// The maximum as read while the server reports a change, before the module's cache hears of it.
        /// </summary>
        private static int _MaximumWhileChanging;

        static SystemStatsServerParametersTests()
        {
            // Subscribed before anything reads the maximum, so before the module's cache is, and
            // told of every change first.
            TestHost.ServerParameters.ValueChanged += (sender, e) => _MaximumWhileChanging = SystemStatsServerParameters.MaximumStatisticsInSystemGraphView;
        }

        [Fact]
        public void TheMaximumIsReadOnceAndAgainOnlyAfterAChangeNamesIt()
        {
            var server = TestHost.ServerParameters;
            server.Set(Name, "25");
            Assert.Equal(25, SystemStatsServerParameters.MaximumStatisticsInSystemGraphView);

            server.Set("SomeOtherParameter", "7");
            server.Set(Name, "31");
            Assert.Equal(25, _MaximumWhileChanging);
            Assert.Equal(31, SystemStatsServerParameters.MaximumStatisticsInSystemGraphView);
        }

        [Fact]
        public void ANonNumericValueGivesForty()
        {
            TestHost.ServerParameters.Set(Name, "many");
            Assert.Equal(40, SystemStatsServerParameters.MaximumStatisticsInSystemGraphView);
        }
    }
}

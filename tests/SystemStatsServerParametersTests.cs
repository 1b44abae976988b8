using PELMEDEX.Supervisor.SystemStats.Module.SystemStatsHelpers;
using Xunit;

namespace PELMEDEX.Supervisor.SystemStats.Module.Tests
{
    public class SystemStatsServerParametersTests
    {
        private const string Name = "MaximumStatisticsInSystemGraphView";

        [Fact]
        public void TheMaximumIsReadOnceAndAgainOnlyAfterAChangeNamesIt()
        {
            TestHost.Start();
            var server = TestHost.ServerParameters;
            server.Values[Name] = "25";
            server.RaiseValueChanged(Name);
            Assert.Equal(25, SystemStatsServerParameters.MaximumStatisticsInSystemGraphView);

            server.Values[Name] = "31";
            server.RaiseValueChanged("SomeOtherParameter");
            Assert.Equal(25, SystemStatsServerParameters.MaximumStatisticsInSystemGraphView);

            server.RaiseValueChanged(Name);
            Assert.Equal(31, SystemStatsServerParameters.MaximumStatisticsInSystemGraphView);
        }

        [Fact]
        public void AnEmptyOrNonNumericValueGivesForty()
        {
            TestHost.Start();
            var server = TestHost.ServerParameters;
            foreach (var value in new[] { string.Empty, "many" })
            {
                server.Values[Name] = value;
                server.RaiseValueChanged(Name);
                Assert.Equal(40, SystemStatsServerParameters.MaximumStatisticsInSystemGraphView);
            }
        }
    }
}

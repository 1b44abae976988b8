/*
 * Checks that the monitor's callback gets true when the connection, initializer, view-model and
 * hibernation conditions all come to hold, false when any of them lapses, nothing for a repeated
 * state, and a last false on dispose.
 */
using System.Collections.Generic;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView;
using Xunit;

namespace PELMEDEX.Supervisor.SystemStats.Module.Tests
{
    public class SystemStatisticsWatchMonitorTests
    {
        [Fact]
        public void ItWatchesOnlyWhileAllFourHoldAndStopsOnDispose()
        {
            TestHost.Start();
            var session = TestHost.Session;
            session.SetConnectionState(ConnectionState.Down, "test");
            Initializer.SetInitializerState(new InitializerState(false, false));
            var calls = new List<bool>();

            var monitor = new SystemStatisticsWatchMonitor(calls.Add);
            session.SetConnectionState(ConnectionState.Up, "test");
            Initializer.SetInitializerState(new InitializerState(true, true));
            // The connection is up and the initializer is ready, but the view model is not yet
            // initialized, so nothing is reported.
            Assert.Empty(calls);

            monitor.ViewModelInitialized = true;
            monitor.IsHibernated = true;
            monitor.IsHibernated = false;
            session.SetConnectionState(ConnectionState.Down, "test");
            session.SetConnectionState(ConnectionState.Up, "test");
            Initializer.SetInitializerState(new InitializerState(false, false));
            Initializer.SetInitializerState(new InitializerState(true, true));
            // A second ready state changes nothing, so it adds no entry.
            Initializer.SetInitializerState(new InitializerState(true, true));
            Assert.Equal(new[] { true, false, true, false, true, false, true }, calls);

            // Disposing reports false while the conditions still hold, and the changes after it
            // report nothing.
            monitor.Dispose();
            session.SetConnectionState(ConnectionState.Down, "test");
            session.SetConnectionState(ConnectionState.Up, "test");
            Assert.Equal(new[] { true, false, true, false, true, false, true, false }, calls);
        }
    }
}

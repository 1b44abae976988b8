// Stand-in for the maker's statistics data model (PELMEDEX.Statistics.UI.DataModel): the initializer that reports when the statistics environment is ready.
using System;
using System.Diagnostics;

namespace PELMEDEX.Statistics.UI.DataModel
{
    // The readiness of the statistics environment; the host creates the state it reports.
    public class InitializerState
    {
        public InitializerState(bool ready, bool statisticCatalogReady)
        {
            Ready = ready;
            StatisticCatalogReady = statisticCatalogReady;
        }

        public bool Ready { get; private set; }

        public bool NotReady
        {
            get { return !Ready; }
        }

        public bool StatisticCatalogReady { get; private set; }
    }

    public class InitializerStateChangedEventArgs : EventArgs
    {
        public InitializerStateChangedEventArgs(InitializerState state)
        {
            State = state;
        }

        public InitializerState State { get; private set; }
    }

    // Starts not ready; the host sets the state and the change is reported.
    public static class Initializer
    {
        private static readonly object _Lock = new object();
        private static InitializerState _InitializerState = new InitializerState(false, false);

        public static event EventHandler<InitializerStateChangedEventArgs> InitializerStateChanged;

        public static InitializerState InitializerState
        {
            get
            {
                lock (_Lock)
                {
                    return _InitializerState;
                }
            }
        }

        // Host side: sets the state and raises InitializerStateChanged.
        public static void SetInitializerState(InitializerState state)
        {
            Guard.ArgumentNotNull(state, "state");

            lock (_Lock)
            {
                _InitializerState = state;
            }

            var handler = InitializerStateChanged;
            if (handler != null)
            {
                handler(null, new InitializerStateChangedEventArgs(state));
            }
        }

        public static void MainThreadExceptionHandler(Exception exception)
        {
            Trace.TraceError("Unhandled exception: {0}", exception);
        }

        public static void MainThreadExceptionHandlerDisplayCriticalException(Exception exception)
        {
            Trace.TraceError("Critical exception: {0}", exception);
        }
    }
}

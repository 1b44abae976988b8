using System;

namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView
{
    /// <summary>
    /// Delegate invoked to signal applications to begin or end active updates of statistics.
    /// </summary>
    internal delegate void WatchDelegate(bool startWatch);
}

/*
 * View state identifiers for the system statistics, chart, session managers, queues, call activity
 * and license views. MyViews uses the same final names under a Views segment for most of them.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// View states.
    /// </summary>
    internal class MyViewState
    {
        public const string SystemStatistics = "Supervisor.System.ViewStates.SystemStatistics";
        public const string SystemStatisticsChart = "Supervisor.System.ViewStates.SystemStatisticsChart";
        public const string SessionManagersStatistics = "Supervisor.System.ViewStates.SessionManagersStatistics";
        public const string Queues = "Supervisor.System.ViewStates.Queues";
        public const string CallActivity = "Supervisor.System.ViewStates.CallActivity";
        public const string LicenseStatistics = "Supervisor.System.ViewStates.LicenseStatistics";
    }
}

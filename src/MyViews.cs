/*
 * View identifiers under the Supervisor.System.Views prefix. The statistics, chart, queue, call
 * activity and license names match those in MyViewState, while the session manager name differs.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// Description of MyViews.
    /// </summary>
    internal class MyViews
    {
        public const string SessionManager = "Supervisor.System.Views.SessionManager";
        public const string SystemStatistics = "Supervisor.System.Views.SystemStatistics";
        public const string SystemStatisticsChart = "Supervisor.System.Views.SystemStatisticsChart";
        public const string Queues = "Supervisor.System.Views.Queues";
        public const string CallActivity = "Supervisor.System.Views.CallActivity";
        public const string LicenseStatistics = "Supervisor.System.Views.LicenseStatistics";
    }
}
